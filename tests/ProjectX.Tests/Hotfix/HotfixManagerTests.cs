using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Hotfix;
using EllaLio.ZendaNex.Runtime.Resource;
using HotfixProject;
using Xunit;

namespace ProjectX.Tests.Hotfix
{
    [CollectionDefinition("GameManager", DisableParallelization = true)]
    public class GameManagerCollection
    {
    }

    [Collection("GameManager")]
    public class HotfixManagerTests
    {
        /// <summary>
        /// The settings and the resource manager of the game's start, without its network and
        /// player context.
        /// </summary>
        private class HotfixTestGameManager : GameManager
        {
            public override bool Initlize()
            {
                ClassLoader.CreateClassLoader();
                if (!InitlizeGameSetting())
                {
                    return false;
                }
                return ResourceManager.CreateResourceManager().Initlize(m_gameClientSetting.ResourcesSetting);
            }
        }

        // Runs a coroutine to its end, as the engine would, going into the coroutines it yields.
        private static void Run(IEnumerator coroutine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(coroutine);
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                }
                else if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                }
            }
        }

        // The run folder that the HotfixProject build copies its assembly into: UnityPlayer/ at
        // the repository root.
        private static string RunRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "ProjectX.sln")))
            {
                dir = dir.Parent;
            }
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "UnityPlayer");
        }

        private static List<Assembly> LoadedFromBytes(string name)
        {
            var list = new List<Assembly>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == name && string.IsNullOrEmpty(assembly.Location))
                {
                    list.Add(assembly);
                }
            }
            return list;
        }

        [Fact]
        public void StartUpLoadsTheBuiltHotfixAssemblyFromWhereTheSettingsSay()
        {
            var oldRoot = Environment.GetEnvironmentVariable("UNITY_PLAYER_ROOT");
            Environment.SetEnvironmentVariable("UNITY_PLAYER_ROOT", RunRoot());
            try
            {
                var gameManager = GameManager.CreateAndInitGameManager<HotfixTestGameManager>();
                Assert.NotNull(gameManager);
                var settings = gameManager.GameClientSetting.HotfixSettings;
                string asset = Path.Combine(UnityEngine.Application.streamingAssetsPath, settings.HotfixAssemblyAssetRoot, settings.HotfixAssemblyName + "_dll.asset");
                Assert.True(File.Exists(asset), asset + " is not there: build 002_HotfixProject first");
                Run(ResourceManager.Instance.StartAssetBundleManifestLoading(ok => Assert.True(ok)));

                int before = LoadedFromBytes(settings.HotfixAssemblyName).Count;
                // The start-up step: the hotfix manager named by the settings loads the assembly.
                settings.EnableHotfix = true;
                bool started = false;
                Run(gameManager.StartHotfixManager(ret => started = ret));
                Assert.True(started);
                Assert.NotNull(HotfixManager.Instance);

                // One more copy of the hotfix assembly, read from the asset's bytes (a copy loaded
                // from bytes has no file location), beside the test's own reference to the project.
                List<Assembly> loaded = LoadedFromBytes(settings.HotfixAssemblyName);
                Assert.Equal(before + 1, loaded.Count);
                Assembly hotfixAssembly = loaded[loaded.Count - 1];
                Assert.NotSame(typeof(NonPublicOperator).Assembly, hotfixAssembly);
                Assert.NotNull(hotfixAssembly.GetType("HotfixProject.NonPublicOperator"));
                Assert.Equal(File.ReadAllBytes(typeof(NonPublicOperator).Assembly.Location), File.ReadAllBytes(asset));
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_PLAYER_ROOT", oldRoot);
            }
        }

        [Fact]
        public void NonPublicOperatorReadsAndWritesAPrivateField()
        {
            var loader = new HotfixManager.HotfixResLoader();
            var stream = new MemoryStream(new byte[] { 1, 2, 3 });

            loader.SetNonPublicField("m_hotfixAssemblyStream", stream);

            Assert.Same(stream, loader.GetStream("HotfixProject.dll"));
            Assert.True(loader.IsHotfixAssemblyLoadSuccessed());
            Assert.Same(stream, loader.GetNonPublicField<MemoryStream>("m_hotfixAssemblyStream"));

            loader.Clear();
            Assert.Null(loader.GetNonPublicField<MemoryStream>("m_hotfixAssemblyStream"));
            // A name the class does not have reads as default and is not written.
            Assert.Null(loader.GetNonPublicField<MemoryStream>("m_noSuchField"));
            loader.SetNonPublicField("m_noSuchField", stream);
            Assert.Null(loader.GetStream("HotfixProject.dll"));
        }
    }
}

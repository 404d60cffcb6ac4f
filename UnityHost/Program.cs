using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace UnityHost
{
    /// <summary>
    /// The start: does the engine's part and no more. Loads Assembly-CSharp, adds the scene's
    /// launcher component to a new GameObject and runs the player loop frame by frame.
    /// --frames N stops after N frames; --input FILE delivers the user's input (see InputScript).
    /// --scene FILE opens a scene of its own in place of the launcher: a prefab file (a tool's
    /// scene, as PrefabFileReader reads it).
    /// </summary>
    public static class Program
    {
        const string LauncherTypeName = "EllaLio.ProjectX.Static.ProjectXGameLauncher";
        const int FramesPerSecond = 60;

        public static int Main(string[] args)
        {
            int frames = -1;
            InputScript input = null;
            string scene = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
                else if (args[i] == "--input" && i + 1 < args.Length) input = InputScript.Load(args[++i]);
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
            }

            if (scene != null)
            {
                OpenScene(scene);
            }
            else
            {
                var assembly = Assembly.Load("Assembly-CSharp");
                var launcherType = assembly.GetType(LauncherTypeName);
                if (launcherType == null)
                {
                    Console.Error.WriteLine(LauncherTypeName + " is not in the build yet (Assembly-CSharp has no such type).");
                    return 1;
                }

                var launcher = new GameObject("ProjectXGameLauncher");
                launcher.AddComponent(launcherType);
            }

            var frameTime = TimeSpan.FromSeconds(1.0 / FramesPerSecond);
            var clock = Stopwatch.StartNew();
            for (int frame = 0; frames < 0 || frame < frames; frame++)
            {
                var start = clock.Elapsed;
                if (input != null) input.Step();
                EngineLoop.RunFrame();
                var left = frameTime - (clock.Elapsed - start);
                if (left > TimeSpan.Zero) Thread.Sleep(left);
            }
            if (input != null && !input.Done) Console.WriteLine("UnityHost input: still waiting at " + input.Pending);
            EngineLoop.Broadcast("OnApplicationQuit");
            return 0;
        }

        /// <summary>
        /// Opens a scene saved as a prefab file: an instance of it, whose components wake with
        /// their fields set, as a scene's objects do.
        /// </summary>
        public static GameObject OpenScene(string file)
        {
            EllaLio.ZendaNex.Runtime.ClassLoader.CreateClassLoader();
            var template = EllaLio.ZendaNex.Runtime.Resource.PrefabFileReader.Read(System.IO.File.ReadAllText(file));
            var scene = UnityEngine.Object.Instantiate(template);
            scene.name = template.name;
            UnityEngine.Object.DestroyImmediate(template);
            return scene;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ProjectX.ScenePreview;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.SceneTools
{
    /// <summary>
    /// The scene tools' scenes as UnityHost runs them (--scene UnityHost/Scenes/X.prefab --input
    /// UnityHost/x.input): the scene opened in place of the launcher, its buttons clicked by the
    /// input, frame by frame.
    /// </summary>
    [Collection("GameManager")]
    public class SceneToolsTests : IDisposable
    {
        private readonly List<string> m_errors = new List<string>();
        // The scene runs on the test's thread; an earlier test's downloads may still log from others.
        private readonly int m_threadId = Environment.CurrentManagedThreadId;
        private GameObject m_scene;

        public SceneToolsTests()
        {
            Debug.LogWritten += OnLogWritten;
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            if (m_scene != null)
            {
                UnityEngine.Object.DestroyImmediate(m_scene);
            }
        }

        private void OnLogWritten(LogType type, string text)
        {
            if ((type == LogType.Error || type == LogType.Exception) && Environment.CurrentManagedThreadId == m_threadId)
            {
                m_errors.Add(text);
            }
        }

        private static string UnityHostFile(string name)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "ProjectX.sln")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "UnityHost", name);
        }

        // Opens the scene and runs its input to the end, 60 frames a second; onFrame sees each frame.
        private void Run(string scene, string input, Action onFrame = null)
        {
            m_scene = UnityHost.Program.OpenScene(UnityHostFile(scene));
            var script = UnityHost.InputScript.Load(UnityHostFile(input));
            for (int frame = 0; frame < 1200 && !script.Done; frame++)
            {
                script.Step();
                EngineLoop.RunFrame();
                onFrame?.Invoke();
                System.Threading.Thread.Sleep(16);
            }
            Assert.True(script.Done, script.Pending);
        }

        [Fact]
        public void ScenePreviewGeneratesTheSolarSystemSyncsTheCamerasAndComputesLocations()
        {
            Run("Scenes/ScenePreview.prefab", "scenepreview.input");
            Transform root = m_scene.transform;

            // A generate without a reference ship is refused before anything is collected.
            Assert.Equal(new List<string> { "请设置参考飞船" }, m_errors);
            Assert.Empty(root.Find("PreviewWithoutRefShip").GetComponent<ScenePreview_SceneManager>().m_celestialList);

            // The reference ship 3000 m, 1500 m out from station 1 puts the grid at 160,000,000 m:
            // the planet 10,000 km away lies 10 units off in the celestial layer (1 unit = 1000 km),
            // the ship 30, 15 units off in the ship layer (1 unit = 100 m), and its celestial copy
            // and the synced celestial camera at 0.003, 0.0015.
            var manager = m_scene.GetComponent<ScenePreview_SceneManager>();
            Assert.Equal(160000000.0, manager.m_currCenterGridLocation.x);
            Assert.Equal(new Vector3(-10f, 0f, 0f), root.Find("CelestialLayer/Planet10011").position);
            Assert.Equal(new Vector3(30f, 0f, 15f), root.Find("ShipLayer/RefShip").position);
            Assert.Equal(2, root.Find("CelestialLayer/AutoGen").childCount);
            Assert.Equal(new Vector3(0.003f, 0f, 0.0015f), root.Find("CelestialLayer/AutoGen/RefShip").position);
            Assert.Equal(root.Find("CelestialLayer/AutoGen/RefShip").position, root.Find("CelestialCamera").position);
            // Computed back from the ship layer, the unmoved ship keeps its location.
            Assert.Equal(160003000.0, root.Find("ShipLayer/RefShip").GetComponent<ScenePreview_SceneInfoDesc>().Location.x, 3);
            // The attack line from the station to the planet: 10,000 km, the hit part 5% over the rest.
            var attack = m_scene.GetComponent<ScenePreview_CalcAttackLocation>();
            Assert.Equal(10000000.0, attack.m_lineLength, 3);
            Assert.Equal((10000000.0 - 5000.0) * 1.05, attack.m_onHitLineLength, 3);
        }

        [Fact]
        public void BundleLoadTimingLoadsThePickedAssetWithItsDependencyAndLogsEachStep()
        {
            // The example's player root (its StreamingAssets bundles and Resources file list),
            // copied so that the run's log file is written outside the repository.
            string root = Path.Combine(Path.GetTempPath(), "bundleload-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(UnityHostFile("Scenes/BundleLoadPlayer"), "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(root, Path.GetRelativePath(UnityHostFile("Scenes/BundleLoadPlayer"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var oldRoot = Environment.GetEnvironmentVariable("UNITY_PLAYER_ROOT");
            Environment.SetEnvironmentVariable("UNITY_PLAYER_ROOT", root);
            try
            {
                Run("Scenes/BundleLoad.prefab", "bundleload.input");
                var log = new List<string>(File.ReadAllLines(Directory.GetFiles(Path.Combine(root, "Cache", "Log"))[0]));

                // The warm-up ends before the first click; a load with nothing picked is refused.
                Assert.Equal(new[] { "初始化加载完成", "Manifest加载成功", "请先选择要加载的prefab" }, log.GetRange(0, 3));
                // The picked assets load after their dependency, which the warm-up kept loaded.
                int explosion = log.FindIndex(line => line.StartsWith("BeginLoad Explosion from effect_abs"));
                int loginPanel = log.FindIndex(line => line.StartsWith("BeginLoad LoginPanel from ui_abs"));
                Assert.InRange(explosion, 3, loginPanel - 1);
                Assert.Equal("Load common_abs:is unload bundle", log[explosion + 3]);
                Assert.StartsWith("load effect_abs：", log[explosion + 6]);
                Assert.Equal(2, log.FindAll(line => line.StartsWith("EndLoad TotalTime:")).Count);
                // The notice shows the last load, step by step.
                string notice = m_scene.transform.Find("Notice").GetComponent<Text>().text;
                Assert.Contains("BeginLoad LoginPanel from ui_abs", notice);
                Assert.Contains("EndLoad TotalTime:", notice);
                Assert.Empty(m_errors);
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_PLAYER_ROOT", oldRoot);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AnEffectGroupPlaysAndPlaysBackAndASpriteSheetEffectStepsItsUVRect()
        {
            Transform glow = null, ring = null;
            RawImage uv = null;
            float maxScale = 0f, maxY = 0f;
            var rects = new List<Rect>();
            Action onFrame = () =>
            {
                glow = glow ?? m_scene.transform.Find("EffectGroup/Glow");
                ring = ring ?? m_scene.transform.Find("EffectGroup/Ring");
                uv = uv ?? m_scene.transform.Find("UVEffect").GetComponent<RawImage>();
                maxScale = Math.Max(maxScale, glow.localScale.x);
                maxY = Math.Max(maxY, ring.localPosition.y);
                if (rects.Count == 0 ? uv.uvRect != new Rect(0f, 0f, 1f, 1f) : rects[rects.Count - 1] != uv.uvRect)
                {
                    rects.Add(uv.uvRect);
                }
            };
            Run("Scenes/Effects.prefab", "effects.input", onFrame);
            // The sheet steps by the clock: its frames after the input's end are watched to its stop.
            for (int frame = 0; frame < 600 && uv.gameObject.activeSelf; frame++)
            {
                EngineLoop.RunFrame();
                onFrame();
                System.Threading.Thread.Sleep(16);
            }

            // The group's tweens ran to their ends and back.
            Assert.Equal(2f, maxScale, 3);
            Assert.Equal(10f, maxY, 3);
            Assert.Equal(Vector3.one, glow.localScale);
            Assert.Equal(Vector3.zero, ring.localPosition);
            // Frames 1 to 4 of the 2x2 sheet, top row first.
            Assert.Equal(new List<Rect> { new Rect(0f, 0.5f, 0.5f, 0.5f), new Rect(0.5f, 0.5f, 0.5f, 0.5f), new Rect(0f, 0f, 0.5f, 0.5f), new Rect(0.5f, 0f, 0.5f, 0.5f) }, rects);
            // After its last frame the effect turns itself off; the one without a RawImage did at its start.
            Assert.False(uv.gameObject.activeSelf);
            Assert.False(m_scene.transform.Find("UVEffectWithoutImage").gameObject.activeSelf);
            // (A download left running by an earlier game start may log its own failures here.)
            Assert.Equal(new List<string> { "EffectRectUVController::Start Get RawImage Fail: UVEffectWithoutImage" }, m_errors.FindAll(error => error.Contains("Effect")));
        }
    }
}

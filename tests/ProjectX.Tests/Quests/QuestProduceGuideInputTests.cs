using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Quests
{
    /// <summary>
    /// README's produce guide run (job 5): on a new server quests.produce.input gives the guide's
    /// blueprints, and the station's return to its normal state starts the produce guide, whose
    /// steps are tapped through from the station's menu to the blueprint in the production line;
    /// frame by frame from the start.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class QuestProduceGuideInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public QuestProduceGuideInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            var cache = System.IO.Path.Combine(Application.persistentDataPath, "ServerDataSection");
            if (System.IO.Directory.Exists(cache))
            {
                System.IO.Directory.Delete(cache, true);
            }
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheProduceGuideTapsFromTheStationMenuToTheBlueprintInTheLineAndTheServerKeepsItsGroup()
        {
            // The steps whose element was found on screen by their OpAreaHierarchyPath while they ran.
            var pointed = new HashSet<int>();
            // The run takes about 60 s here.
            var input = Run("quests.produce.input", 150, () =>
            {
                var guide = UIManager.Instance.FindUITaskWithName(UserGuideUITask.TaskName, true) as UserGuideUITask;
                var step = guide?.CurrUserGuideStepConfigInfo;
                if (step != null && !string.IsNullOrEmpty(step.OpAreaHierarchyPath)
                    && SceneManager.Instance.GetRectTransformFromSceneByPath(step.OpAreaHierarchyPath) is RectTransform rect
                    && rect.gameObject.activeInHierarchy)
                {
                    pointed.Add(step.ID);
                }
            });

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                for (var stepId = 28010; stepId <= 28017; stepId++)
                {
                    Assert.Contains(m_serverLog, line => line.Contains("UserGuideStepCompletedNtf step " + stepId + " noted"));
                }
                Assert.Contains(m_serverLog, line => line.Contains("UserGuideSaveGroup4CompletedReq group 28002 step 28017 -> 0"));
                // The save point's tap on Start is not passed on: nothing is produced.
                Assert.DoesNotContain(m_serverLog, line => line.Contains("ProductionLineStartReq"));
            }
            // Menu, building panel, blueprint slot, Choose and Start; steps 4 to 6 find theirs in the store's lists.
            Assert.Equal(new[] { 28010, 28011, 28012, 28016, 28017 }, new SortedSet<int>(pointed));
        }

        private UnityHost.InputScript Run(string inputName, int seconds, Action onFrame)
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName)))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", inputName));
            Station.StationInputRun.ResetScreens();
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The input's last lines wait on their screens: a second more after its end.
            var after = 60;
            while (clock.Elapsed.TotalSeconds < seconds && (!input.Done || after-- > 0))
            {
                input.Step();
                EngineLoop.RunFrame();
                onFrame?.Invoke();
                System.Threading.Thread.Sleep(16);
            }
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            Object.Destroy(launcher);
            return input;
        }
    }
}

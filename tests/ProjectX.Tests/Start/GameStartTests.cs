using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Start
{
    /// <summary>
    /// The start as UnityHost runs it: the launcher on a new GameObject and the player loop frame
    /// by frame, with the stand-in game server on the ports that StreamingAssets/Config/GameConfig.txt
    /// names. The entry task runs its steps in order, with no error, up to the login task; the
    /// README's login input takes a new character through the character screen into the station.
    /// </summary>
    [Collection(Name)]
    public partial class GameStartTests : IDisposable
    {
        // Not run beside other tests: every error logged in the process counts.
        public const string Name = "GameStart";

        [CollectionDefinition(Name, DisableParallelization = true)]
        public class Alone
        {
        }

        // The steps' Start/End pairs as ProjectXGameEntryUITask logs them, in the order of
        // GameEntryUITaskBase.EntryPipeLine.
        private static readonly string[] EntrySteps =
        {
            "OnStreamingAssetsFilesProcessingStart", "OnStreamingAssetsFilesProcessingEnd ret:True",
            "OnBundleDataLoadingStart", "OnBundleDataLoadingEnd ret:True",
            "OnAssetBundlePreUpdateingStart", "OnAssetBundlePreUpdateingEnd ret:True",
            "OnAssetBundleManifestLoadingStart", "OnAssetBundleManifestLoadingEnd ret:True",
            "OnLoadDynamicAssemblysStart", "OnLoadDynamicAssemblysEnd ret:True",
            "OnStartLuaManagerStart", "OnStartLuaManagerEnd ret:True",
            "OnStartHotfixManagerStart", "OnStartHotfixManagerEnd ret:True",
            "OnLoadConfigDataStart", "OnLoadConfigDataEnd ret:True",
            "OnStartAudioManagerStart", "OnStartAudioManagerEnd ret:True",
        };

        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();
        private readonly List<string> m_logs = new List<string>();
        private readonly List<string> m_errors = new List<string>();

        public GameStartTests()
        {
            // A start begins with no game manager: one left by another test quits first.
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
            Debug.LogWritten += OnLogWritten;
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            // The tasks stop with the game, so no load of theirs ends inside a later test.
            EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        private void OnLogWritten(LogType type, string text)
        {
            lock (m_logs)
            {
                m_logs.Add(text);
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                {
                    m_errors.Add(text);
                }
            }
        }

        [Fact]
        public void EntryTaskRunsItsStepsInOrderAndStartsTheLogin()
        {
            var launcher = UnityHost.Program.OpenGameScene();

            // At most 20 seconds of 60 frames a second; the frames run back to back.
            // The login screen has loaded its layers (a later start makes them again).
            UITaskBase login = null;
            for (int frame = 0; frame < 1200 && !(login != null && login.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !login.IsAnyPipeLineRuning()); frame++)
            {
                login = UIManager.Instance?.FindUITaskWithName("LoginUITask");
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }

            List<string> logs;
            lock (m_logs)
            {
                logs = new List<string>(m_logs);
                Assert.Empty(m_errors);
            }
            int from = 0;
            foreach (var step in EntrySteps)
            {
                int at = logs.IndexOf(step, from);
                Assert.True(at >= 0, "entry step missing or out of order: " + step);
                from = at + 1;
            }
            Assert.NotNull(UIManager.Instance.FindUITaskWithName("LoginUITask"));
        }

        [Fact]
        public void TheLoginInputTakesANewCharacterThroughTheCharacterScreenIntoTheStation()
        {
            // README's run: UnityHost with --input UnityHost/login.input, frame by frame.
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "login.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "login.input"));
            var launcher = UnityHost.Program.OpenGameScene();

            UITaskBase station = null;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Login && !(station != null && station.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !station.IsAnyPipeLineRuning()))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
                station = UIManager.Instance?.FindUITaskWithName("SpaceStationUITask");
            }

            Assert.True(input.Done, input.Pending);
            Assert.IsType<EllaLio.ProjectX.Runtime.UI.SpaceStationUITask>(station);
            Assert.Equal(EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running, station.State);
            lock (m_logs)
            {
                // The empty name was refused on the client: a tip, and one reset request only.
                Assert.Contains("OnLoadAllResCompleted task=TipWindowUITask(TipWindowUITask)", m_logs);
                // Only the station's preloads of screens opened later miss their prefabs.
                Assert.Empty(m_errors.FindAll(line => !line.StartsWith("ResourceManager can not find asset ")));
            }
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog, line => line.Contains("ResetCharactorInfoReq"));
                Assert.Contains(m_serverLog, line => line.Contains("ResetCharactorInfoReq \"Nova Reyes\"") && line.EndsWith("-> 0"));
            }
        }
    }
}

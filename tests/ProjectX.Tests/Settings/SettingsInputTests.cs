using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Settings
{
    /// <summary>
    /// README's settings run: UnityHost/settings.input from the login screen through the station
    /// menu's setting screen (two settings and the language, kept in the user setting file and
    /// PlayerPrefs), the GM panel (a command with no text refused on the client, an unknown one
    /// refused by the server), the log out back to the login screen and the login again; the
    /// server's two announcements reach the client.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SettingsInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();
        private readonly List<string> m_logs = new List<string>();

        public SettingsInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            // The run starts from the shipped settings: no user setting file, the default language.
            File.Delete(Path.Combine(Application.persistentDataPath, "UserSettingData.dat"));
            PlayerPrefs.DeleteKey("Localization");
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
            Debug.LogWritten += OnLogWritten;
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
            // Later starts in this process keep the shipped language and settings.
            File.Delete(Path.Combine(Application.persistentDataPath, "UserSettingData.dat"));
            PlayerPrefs.DeleteKey("Localization");
            PlayerPrefs.Save();
        }

        private bool Logged(string line)
        {
            lock (m_logs)
            {
                return m_logs.Contains(line);
            }
        }

        private void OnLogWritten(LogType type, string text)
        {
            lock (m_logs)
            {
                m_logs.Add(text);
            }
        }

        [Fact]
        public void TheSettingsInputKeepsTheSettingsUsesTheGmPanelAndLogsInAgain()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", "settings.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(Path.Combine(dir.FullName, "UnityHost", "settings.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            // The frames run at about UnityHost's 60 a second: the station's timed popups and the
            // announcements (a few seconds after the world enter) take the time they take there.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 180 && !(input.Done && Logged("OnSystemAnnouncementNtf Id:37002")))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(15);
            }
            Assert.True(input.Done, input.Pending);

            // Settings: what the screen set is read back as the next start reads it.
            var kept = new LogicBlockUserSettingClient();
            kept.Initialize(null, Application.persistentDataPath);
            Assert.False(kept.GetMusicState());
            Assert.Equal(LogicBlockUserSettingClient.GraphicQualityLevel.High, kept.GetGraphicQualityLevel());
            Assert.Equal(EllaLio.ConfigData.LanguageType.LanguageType_English, kept.GetLanguageCodeId());
            Assert.Equal("EN", PlayerPrefs.GetString("Localization"));

            List<string> serverLog;
            lock (m_serverLog)
            {
                serverLog = new List<string>(m_serverLog);
            }
            lock (m_logs)
            {
                // The server's two announcements came to the station.
                Assert.Contains("OnSystemAnnouncementNtf Id:37001", m_logs);
                Assert.Contains("OnSystemAnnouncementNtf Id:37002", m_logs);
                // The unknown command came back with the server's error.
                Assert.Contains("GameManagerProtocolAck failed,errorCode = " + (int)ErrorCodes.ArgumentError, m_logs);
            }
            // The command with no text was not sent: the typed one only.
            var gm = serverLog.FindAll(line => line.Contains("GMClientProtocolReq"));
            Assert.Single(gm);
            Assert.EndsWith("\"GMADDITEM ItemType 1 ConfigId 1 Count 1\" -> " + (int)ErrorCodes.ArgumentError, gm[0]);
            // After the log out the client logged in anew and entered the world again.
            var afterLogOut = serverLog.GetRange(serverLog.IndexOf(gm[0]), serverLog.Count - serverLog.IndexOf(gm[0]));
            int auth = afterLogOut.FindIndex(line => line.Contains("LoginByAuthTokenReq user player -> 0"));
            Assert.True(auth > 0);
            Assert.True(afterLogOut.FindIndex(auth, line => line.Contains("WorldEnterReq -> 0")) > auth);
        }
    }
}

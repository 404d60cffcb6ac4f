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
    /// PlayerPrefs; the recorder toggle off on this platform), the GM panel (a command with no text
    /// refused on the client; the server drops the connection and the client logs in again by its
    /// session; money and an item given, an item the table does not hold refused), the action
    /// plan's Explore tab locked until its quest and unlocked after it, the log out box's Cancel
    /// back to the setting screen, the log out back to the login screen and the login again; the
    /// server's two announcements reach the client. Last the language: the setting screen's confirm
    /// goes back to the login, in English; the login's own language list picks 简体中文 and goes
    /// back to the login in it; its Enter Game reaches the station, whose menu answers.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SettingsInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();
        private readonly List<string> m_logs = new List<string>();
        // What the input prints (its show lines).
        private readonly StringWriter m_console = new StringWriter();
        private readonly TextWriter m_consoleBefore = Console.Out;

        public SettingsInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            // The run starts from the shipped settings: no user setting file, the default language.
            File.Delete(Path.Combine(Application.persistentDataPath, "UserSettingData.dat"));
            PlayerPrefs.DeleteKey("Localization");
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
            Debug.LogWritten += OnLogWritten;
            Console.SetOut(m_console);
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            Console.SetOut(m_consoleBefore);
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
            UnityHost.Program.OpenGameScene();

            // The frames run at about UnityHost's 60 a second: the station's timed popups and the
            // announcements (a few seconds after the world enter) take the time they take there.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Settings && !(input.Done && Logged("OnSystemAnnouncementNtf Id:37002")))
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
            // The login screen's pick, the last, is the language of the next start.
            Assert.Equal("CN", PlayerPrefs.GetString("Localization"));
            // A second tap on the music's Off, already on, kept it on (each pair is a ToggleGroup).
            Assert.Contains("MusicGroup/ToggleGroup/OffToggle ToggleEx.isOn = True", m_console.ToString());
            // Recording: on this desktop player the recorder toggle cannot be tapped, so nothing
            // started ScreenRecorderUITask.
            Assert.Contains("OpenToggle ToggleEx.interactable = False", m_console.ToString());
            Assert.Null(UIManager.Instance.FindUITaskWithName("ScreenRecorderUITask"));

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
                // The log out box's Cancel closed only the box: the setting screen under it was
                // never paused and its close, the next tap, went back to the menu.
                int cancel = m_logs.IndexOf("UITask OnPause LogOutBoxUITask");
                int close = m_logs.IndexOf("UserSettingUITask::OnSettingUICloseButtonClick", cancel + 1);
                Assert.True(cancel > 0 && close > cancel);
                Assert.DoesNotContain("UITask OnPause UserSettingUITask", m_logs.GetRange(0, close));
                // The back key's box over the station, cancelled, left the station running too.
                int backKeyCancel = m_logs.IndexOf("UITask OnPause LogOutBoxUITask", close);
                Assert.True(backKeyCancel > close);
                Assert.DoesNotContain("UITask OnPause SpaceStationUITask", m_logs.GetRange(close, backKeyCancel - close));
            }
            // The command with no text was not sent; the disconnect, the money, the item and the
            // item the table does not hold were.
            var gm = serverLog.FindAll(line => line.Contains("GMClientProtocolReq"));
            Assert.Equal(4, gm.Count);
            Assert.EndsWith("\"GMDISCONNECT\" -> 0", gm[0]);
            Assert.EndsWith("\"GMADDCURRENCY CurrencyType 1 Count 1000\" -> 0", gm[1]);
            Assert.EndsWith("\"GMADDITEM ItemType 8 ConfigId 22001 Count 2\" -> 0", gm[2]);
            Assert.EndsWith("\"GMADDITEM ItemType 8 ConfigId 1 Count 1\" -> " + (int)ErrorCodes.ArgumentError, gm[3]);
            // Relogin: after the drop the client logged in by its session (no new auth login) and
            // entered the world again before its next command.
            var afterDrop = serverLog.GetRange(serverLog.IndexOf(gm[0]), serverLog.IndexOf(gm[1]) - serverLog.IndexOf(gm[0]));
            int session = afterDrop.FindIndex(line => line.Contains("LoginBySessionTokenReq user player -> 0"));
            Assert.True(session > 0);
            Assert.True(afterDrop.FindIndex(session, line => line.Contains("WorldEnterReq -> 0")) > session);
            Assert.DoesNotContain(afterDrop, line => line.Contains("LoginByAuthTokenReq"));
            // Function unlock: the Explore tab was refused with its tip before the quest. After the
            // log out the client logged in anew and entered the world; the station's entry
            // confirmed the quest and the tab's unlock played after it.
            Assert.Contains("Text.text = 探索尚未开放：完成任务“空间站熟悉”后开放。", m_console.ToString());
            int auth = serverLog.FindIndex(serverLog.IndexOf(gm[3]), line => line.Contains("LoginByAuthTokenReq user player -> 0"));
            Assert.True(auth > 0);
            int enter = serverLog.FindIndex(auth, line => line.Contains("WorldEnterReq -> 0"));
            Assert.True(enter > auth);
            int confirm = serverLog.FindIndex(enter, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCompleteConfirmReq instance \d+ quest 28002 -> 0"));
            Assert.True(confirm > enter);
            Assert.True(serverLog.FindIndex(confirm, line => line.Contains("FunctionOpenAnimationEndReq function 49")) > confirm);
            // The language: each confirm went back to the login (Return2Login, the log out's path),
            // which showed its texts in the new language; the login's list showed the three
            // languages; after it the client entered the world again and the menu's setting screen
            // opened and closed.
            var shown = m_console.ToString();
            int english = shown.IndexOf("EnterGameButton/Text Text.text = Log in");
            Assert.True(english > 0);
            Assert.True(shown.IndexOf("LoginUIPrefabNEW/VersionText Text.text = Version ") > 0);
            int list = shown.IndexOf("LanguageItem(Clone)/LanguageText Text.text = Traditional Chinese", english);
            Assert.True(list > english);
            Assert.True(shown.IndexOf("EnterGameButton/Text Text.text = 登录", list) > list);
            lock (m_logs)
            {
                Assert.DoesNotContain(m_logs, line => line.Contains("NullReferenceException"));
                int settingConfirm = m_logs.IndexOf("UserSettingUITask::OnLanguageGroupConfirmButtonClick");
                int loginConfirm = m_logs.IndexOf("LoginUITask::OnLanguageGroupConfirmButtonClick");
                Assert.True(settingConfirm > 0 && loginConfirm > settingConfirm);
                Assert.True(m_logs.IndexOf("GameManager.Return2Login isCacheDataDirty=False", settingConfirm) > settingConfirm);
                Assert.True(m_logs.IndexOf("GameManager.Return2Login isCacheDataDirty=False", loginConfirm) > loginConfirm);
                Assert.True(m_logs.IndexOf("UserSettingUITask::OnSettingUICloseButtonClick", loginConfirm) > loginConfirm);
            }
            Assert.True(serverLog.FindIndex(enter + 1, line => line.Contains("WorldEnterReq -> 0")) > enter);
        }
    }
}

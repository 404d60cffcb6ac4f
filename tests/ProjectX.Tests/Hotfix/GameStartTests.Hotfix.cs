using System.Collections.Generic;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void WithTheHotfixOnItsLoginUITaskOnStartRunsInPlaceOfTheGamesAndCallsIt()
        {
            UnityHost.Program.OpenGameScene();
            // The first frame makes the game manager and reads the settings; the entry steps start
            // on the next. The hotfix goes on as "--setting UnityHost/hotfix.setting.json" puts it.
            EngineLoop.RunFrame();
            GameManager.Instance.GameClientSetting.HotfixSettings.EnableHotfix = true;

            UITaskBase login = null;
            for (int frame = 0; frame < 1200 && !(login != null && login.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !login.IsAnyPipeLineRuning()); frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
                login = UIManager.Instance?.FindUITaskWithName("LoginUITask");
            }

            // LoginUITask has no bridge field: the replacement is patched in front of OnStart, logs
            // its line, and the game's OnStart runs after it and opens the login screen.
            Assert.True(login != null && login.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !login.IsAnyPipeLineRuning());
            lock (m_logs)
            {
                int replaced = m_logs.IndexOf("Used Hot-Fixed LoginUITask OnStart");
                Assert.InRange(m_logs.IndexOf("OnStartHotfixManagerEnd ret:True"), 0, replaced - 1);
                Assert.True(m_logs.FindIndex(line => line.StartsWith("LoginUITask:OnStart ")) > replaced);
                Assert.Equal(new List<string> { "Used Hot-Fixed LoginUITask OnStart" }, m_errors);
            }
        }
    }
}

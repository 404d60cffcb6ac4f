using System.Linq;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        /// <summary>
        /// Shows the error tip of a code from its third Update: as the game's ticks and net
        /// handlers do, under the engine's messages.
        /// </summary>
        private sealed class ErrorTipOnUpdate : MonoBehaviour
        {
            public int Code;
            private int m_updates;

            private void Update()
            {
                if (++m_updates == 3)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(Code);
                }
            }
        }

        private void RunToTheLoginScreen(System.Action onFrame = null)
        {
            UnityHost.Program.OpenGameScene();
            UITaskBase login = null;
            for (int frame = 0; frame < 1200 && !(login != null && login.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !login.IsAnyPipeLineRuning()); frame++)
            {
                login = UIManager.Instance?.FindUITaskWithName("LoginUITask");
                EngineLoop.RunFrame();
                onFrame?.Invoke();
                System.Threading.Thread.Sleep(1);
            }
        }

        private static bool Shows(string text)
        {
            return Object.FindObjectsOfType<Text>().Any(shown => shown.gameObject.activeInHierarchy && shown.text == text);
        }

        [Fact]
        public void TheNextStartAfterTraditionalChineseIsPickedShowsTheEntryTheLoginAndTheStationInIt()
        {
            // The language list's Use keeps the language's name for the next start.
            PlayerPrefs.SetString("Localization", "TW");
            try
            {
                // The entry screen's loading line is GameEntryLang_TW's 28.
                bool entryInTw = false;
                RunToTheLoginScreen(() => entryInTw |= Shows("正在載入，請稍候……"));
                lock (m_logs)
                {
                    Assert.Empty(m_errors);
                }
                Assert.True(entryInTw);
                // The login screen's texts come from the TW string table (ST_TW).
                Assert.True(Shows("登錄"));

                // login.input from there: the character screen and the station's area banner show
                // the TW rows in traditional characters.
                var dir = new System.IO.DirectoryInfo(System.AppContext.BaseDirectory);
                while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "login.input")))
                {
                    dir = dir.Parent;
                }
                var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "login.input"));
                bool characterInTw = false, stationInTw = false;
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < FullStartCaps.Login && !stationInTw)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    System.Threading.Thread.Sleep(1);
                    characterInTw |= Shows("進入遊戲");
                    stationInTw = Shows("阿爾法 · 阿爾法 I") && Shows("新星區");
                }
                Assert.True(input.Done, input.Pending);
                Assert.True(characterInTw);
                Assert.True(stationInTw);
                Assert.NotNull(UIManager.Instance.FindUITaskWithName("SpaceStationUITask"));
            }
            finally
            {
                PlayerPrefs.DeleteKey("Localization");
                PlayerPrefs.Save();
            }
        }

        [Fact]
        public void WithBundleDownloadsOnAndNoBundleDataEnterGameShowsTheTopLayerBoxWithConfirmAlone()
        {
            RunToTheLoginScreen();
            // As ResourcesSetting's DisableAssetBundleDownload false and an update URL on the
            // stand-in, which serves no BundleData.json: Enter Game's bundle check fails and the
            // login shows the version mismatch box (TopLayerMsgBoxUITask); its Confirm quits.
            EllaLio.ZendaNex.Runtime.Resource.ResourceManager.Instance.SetDisableAssetBundleDownload(false);
            EllaLio.ZendaNex.Runtime.Resource.ResourceManager.Instance.SetDownloadBundleUrl("http://127.0.0.1:" + new GameServer.ServerSettings().HttpPort);
            var file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[]
            {
                "click LoginPanel/EnterGameButton",
                "show TopLayerMsgBoxUIPrefab/TopLayerMsgBoxUIPrefab/TextGroup/Text Text.text",
                "click TopLayerMsgBoxUIPrefab/TopLayerMsgBoxUIPrefab/Buttons/ConfirmButton",
                "gone TopLayerMsgBoxUIPrefab/TopLayerMsgBoxUIPrefab/TextGroup/Text",
            });
            var input = UnityHost.InputScript.Load(file);
            System.IO.File.Delete(file);
            var mismatch = StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_BundleVersionMisMatch);
            bool shown = false, cancelShown = false;
            for (int frame = 0; frame < 1200 && !input.Done; frame++)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
                var cancel = GameObject.Find("SceneRoot/UIRoot/TopLayerMsgBoxUIPrefab/TopLayerMsgBoxUIPrefab/Buttons/CancelButton");
                cancelShown |= cancel != null && cancel.activeInHierarchy;
                shown |= Shows(mismatch);
            }
            Assert.True(input.Done, input.Pending);
            Assert.True(shown);
            Assert.False(cancelShown);
            Assert.True(Application.IsQuitRequested);
        }

        [Fact]
        public void AnErrorTipForACodeWithNoTipRowShowsTheGenericTipWithTheCode()
        {
            RunToTheLoginScreen();
            // -1430 (CheckTechUpgradeSpeedUpByRealMoney) has no ErrorCodeTip row: the tip falls back
            // to the Int32.MinValue row with the code and logs the stack it was asked from.
            new GameObject("ErrorTip").AddComponent<ErrorTipOnUpdate>().Code = -1430;
            for (int frame = 0; frame < 300 && !Shows("操作失败(-1430)"); frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(Shows("操作失败(-1430)"));
            // A frame that comes slowly (a load, a busy machine) counts at most a third of a second
            // of game time, as the engine's does: the tip's two-second fade still holds it after one.
            System.Threading.Thread.Sleep(2500);
            EngineLoop.RunFrame();
            Assert.True(Shows("操作失败(-1430)"));
            lock (m_logs)
            {
                Assert.DoesNotContain(m_errors, line => line.Contains("NullReferenceException"));
            }
        }
    }
}

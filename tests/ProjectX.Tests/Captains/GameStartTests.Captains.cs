using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheCaptainsInputOpensTheCrewDormitoryAndANewCharacterWithNoCaptainIsRefused()
        {
            // README's run: UnityHost with --input UnityHost/captains.input (login.input's lines,
            // the menu's mother ship screen, its crew dormitory panel).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "captains.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "captains.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 120 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                // Frames of a 60 a second run: the screens' tweens run on real time, and the
                // input's waits count frames.
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            // The station screen's check (no hired captain) keeps the captains' screen shut and
            // shows its tip: the string table's row for StringTableId_NoCptAddable.
            Assert.Null(UIManager.Instance.FindUITaskWithName("CaptainManagerUITask"));
            var loader = (ClientConfigDataLoader)GameManager.Instance.ConfigDataLoader;
            var expected = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                loader.GetConfigDataStringTable(StringTableId.StringTableId_NoCptAddable).ValueStrKey);
            Assert.False(string.IsNullOrEmpty(expected));
            var shown = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType<Text>(), text => text.transform.parent.name + ": " + text.text);
            Assert.Contains("TipWindowTextItem(Clone): " + expected, shown);
            lock (m_logs)
            {
                Assert.Contains("OnCrewDormitoryButtonClick", m_logs);
            }
            lock (m_serverLog)
            {
                Assert.DoesNotContain(m_serverLog, line => line.Contains("Captain"));
            }
        }
    }
}

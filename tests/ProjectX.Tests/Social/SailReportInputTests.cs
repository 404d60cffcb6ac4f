using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's sail report run: UnityHost with --input UnityHost/social-sailreport.input, frame by
    /// frame from the start: the station's report button before any voyage (its tip, no report),
    /// combat.input's voyage to the death and the rebirth, the report the station shows on the
    /// entry, and the same report from the station's report button.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SailReportInputTests : IDisposable
    {
        private readonly GameServerHost m_server;

        public SailReportInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void TheStationsReportButtonShowsTheVoyagesDeathOnlyAfterTheVoyage()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-sailreport.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "social-sailreport.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var reportsOpened = 0;
            var reportShown = false;
            var eventNames = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 200 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                var report = UIManager.Instance?.FindUITaskWithName("SailReportUITask");
                var running = report != null && report.State == Task.TaskState.Running;
                if (running && !reportShown)
                {
                    reportsOpened++;
                }
                reportShown = running;
                // The tip comes before the undock and the event rows with the report: the texts
                // are looked at only then.
                foreach (var text in tips.Count == 0 || running ? Object.FindObjectsOfType<Text>() : new Text[0])
                {
                    if (text.transform.parent != null && text.transform.parent.name == "CommonPromptItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                    if (running && text.name == "IncidentNameText")
                    {
                        eventNames.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // Before the voyage the report button found no event: its tip, and no report opened.
            Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NoReportRecently), tips);
            // After the death the station's entry showed the report, and the report button showed
            // it again, its row the death event of the solar system it happened in.
            Assert.Equal(2, reportsOpened);
            var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            var events = ctx.GetLBSailReport().GetSailReportSolarSystemInfos().SelectMany(info => info.m_sailReportEvents).ToList();
            var death = Assert.Single(events);
            Assert.Equal(SailReportEventType.SailReportEventType_Death, death.m_eventType);
            Assert.False(string.IsNullOrEmpty(death.m_eventName));
            Assert.Contains(death.m_eventName, eventNames);
            Object.Destroy(launcher);
        }
    }
}

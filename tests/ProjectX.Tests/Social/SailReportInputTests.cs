using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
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
    public class SailReportInputTests
    {
        [Fact]
        public void TheStationsReportButtonShowsTheVoyagesDeathOnlyAfterTheVoyage()
        {
            using (var run = new StationInputRun("social-sailreport.input"))
            {
                var tips = run.CollectTexts("CommonPromptItem(Clone)");
                var reportsOpened = 0;
                var reportShown = false;
                var eventNames = new HashSet<string>();
                run.OnFrame += () =>
                {
                    var report = UIManager.Instance?.FindUITaskWithName("SailReportUITask");
                    var running = report != null && report.State == Task.TaskState.Running;
                    if (running && !reportShown)
                    {
                        reportsOpened++;
                    }
                    reportShown = running;
                    // The event rows come with the report: the texts are looked at only then.
                    foreach (var text in running ? Object.FindObjectsOfType<Text>() : new Text[0])
                    {
                        if (text.name == "IncidentNameText")
                        {
                            eventNames.Add(text.text);
                        }
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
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
            }
        }
    }
}

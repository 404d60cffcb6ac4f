using System.Linq;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// README's navigation stop run: UnityHost with --input UnityHost/flight-navstop.input:
    /// the ship undocks and the star map's route to Gamma is chosen in space (its start
    /// plays its speech with no tick exception), the navigation panel shows the route, its star
    /// map button and the function menu's open the star map over the space screen and back, and
    /// its stop button ends the route in Alpha. Then Beta's Jump, one jump, is a route too: the
    /// panel shows it and its stop ends it in Alpha. Last, the function menu's screens
    /// open over the space screen, the guild founded docked among them.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class NavigationStopInputTests
    {
        [Fact]
        public void TheNavigationPanelsStopEndsTheRouteWhereTheShipIs()
        {
            using (var run = new StationInputRun("flight-navstop.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                // Each route's Jump returned to the space screen, both star map buttons in space
                // opened their map over it, and each map's close button returned to it; the route's
                // start ran its notice's handlers with no tick exception. The function menu's mail,
                // character and guild buttons opened their screens over it, whose close returned to
                // it; the guild's is one's own: its member list, editor and diplomacy open.
                lock (run.Logs)
                {
                    Assert.Equal(7, run.Logs.Count(line => line.StartsWith("UITask OnResume SolarSystemUITask")));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnLoadAllResCompleted task=MailUITask"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnLoadAllResCompleted task=CharacterInfoUITask"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnLoadAllResCompleted task=GuildMemberListUITask"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnLoadAllResCompleted task=GuildInfoEditorTask"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnLoadAllResCompleted task=DiplomacyManagementUITask"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnNavigationInfoNtf StartSolarSystemId=1001 EndSolarSystemId=25001"));
                    Assert.Contains(run.Logs, line => line.StartsWith("OnNavigationInfoNtf StartSolarSystemId=1001 EndSolarSystemId=1002"));
                    Assert.DoesNotContain(run.Logs, line => line.Contains("GameManager tick exception"));
                }
                Assert.True(run.FindTask<SolarSystemUITask>(SolarSystemUITask.TaskName).IsVisible);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("route 1001 -> 1002 -> 25001"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("ShipNavigationCmdReq SolarSystem solar system 25001 id 0 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("NavigationStopReq route 1001 -> 1002 -> 25001 -> stopped in solar system 1001"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("NavigationStopReq route 1001 -> 1002 -> stopped in solar system 1001"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("through the star gate"));
                }
                Assert.Contains(EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_NavigationStop), tips);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.False(playerCtx.GetLBNavigation().IsNavigationInProcess());
                Assert.Equal(1001, playerCtx.CurrSolarSystemId);
            }
        }
    }
}

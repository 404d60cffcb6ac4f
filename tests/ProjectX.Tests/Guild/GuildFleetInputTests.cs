using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Fleets: UnityHost/guild-fleet.input founds a guild, opens the guild screen's fleet
    /// tab on the first tap and creates a fleet there, the leader joins it from the list's pop-up
    /// and its details (GuildFleetDetailsUITask) show him as its commander; his join into a
    /// second fleet is refused by the client; after a second member's join his new login's Kick
    /// Out sends that member out. The input's gone lines wait for the set-position
    /// panel, the transfer box and the formation and position explanations to be hidden.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildFleetInputTests
    {
        [Fact]
        public void TheFleetTabCreatesAFleetTheLeaderJoinsAndItsDetailsShowHim()
        {
            using (var run = new StationInputRun("guild-fleet.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var members = run.CollectTexts("GuildFleetMemberInfoUIPrefab");
                // Whether the name panel was still open half a second after the rename was taken.
                int framesAfterRename = 0;
                bool namePanelShown = false, namePanelOpenAfterRename = false;
                run.OnFrame += () =>
                {
                    lock (run.ServerLog)
                    {
                        framesAfterRename += run.ServerLog.Exists(line => line.EndsWith("GuildFleetRenameReq fleet 2 \"Sentinel\" -> 0")) ? 1 : 0;
                    }
                    var panel = UnityEngine.GameObject.Find("SceneRoot/UIRoot/GuildFleetManagementUILayer/ShipTroopsItemGroupUIPrefab/CreateFleetPanel");
                    namePanelShown |= panel != null && panel.activeInHierarchy;
                    namePanelOpenAfterRename |= framesAfterRename > 30 && panel != null && panel.activeInHierarchy;
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.True(namePanelShown);
                Assert.False(namePanelOpenAfterRename);
                lock (run.ServerLog)
                {
                    // The fleet tab opens on the first tap, asking for the member list
                    // its checks read (the member screen, whose prepare asks for the staffing log
                    // too, is not opened).
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildMemberListInfoReq -> 0, 1 members"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildStaffingLogListReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetCreateReq \"Vanguard\" -> 0, fleet 1"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetMemberJoinReq fleet 1 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetDetailInfoReq fleet 1 -> 0, 1 members"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetCreateReq \"Rearguard\" -> 0, fleet 2"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildFleetMemberJoinReq fleet 2"));
                    // The empty name is refused by the client; the rename and the
                    // commander's manual join setting, off and on again, reach the server.
                    Assert.Single(run.ServerLog, line => line.Contains("GuildFleetRenameReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetRenameReq fleet 2 \"Sentinel\" -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetSetAllowToJoinFleetManualReq fleet 1 False -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetSetAllowToJoinFleetManualReq fleet 1 True -> 0"));
                }
                Assert.DoesNotContain(tips, tip => tip.Contains("-1806"));
                Assert.Contains("已加入舰队Vanguard", tips);
                Assert.Contains("Nova Reyes", members);
                Assert.Contains("你已在一支舰队中", tips);
                Assert.Contains("名字不能为空", tips);
                // The recruit joins Vanguard, and the commander's new login
                // (guild-fleet-kick.input) knows his own fleet: its details' Kick Out is sent.
                TaskManager.Instance.StopAllTasks();
                UnityEngine.EngineLoop.Broadcast("OnApplicationQuit");
                Assert.True(run.RunFramesUntil(() => { lock (run.ServerLog) { return run.ServerLog.Exists(line => line.EndsWith("disconnected")); } }));
                using (var leader = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "player", null, "passwd"))
                using (var recruit = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "recruit", "Kai Moreno"))
                {
                    Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = 1 }).Result);
                    Assert.Equal(0, leader.Ask<GuildJoinApplyConfirmAck>(new GuildJoinApplyConfirmReq { Agree = true, PlayerGameUserId = "recruit" }).Result);
                    Assert.Equal(0, recruit.Ask<GuildFleetMemberJoinAck>(new GuildFleetMemberJoinReq { FleetId = 1 }).Result);
                }
                Assert.True(run.RunThroughJob(99, out pending, "guild-fleet-kick.input"), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFleetKickOutReq fleet 1 recruit -> 0"));
                }
            }
        }
    }
}

/*
 * Two tests run a client (GuildServerWorld) alongside a second player whose requests go straight
 * over the protocol. The first walks the refusals of the declaration cost and start requests, each
 * checked by its ErrorCode, until a declaration succeeds and the solar system info shows the
 * battle in Declaration. The second lets the server run past the declaration and preparation
 * phases and checks the attackers' win, the defenders' lost report and the new holder. Results are
 * read from the client's guild object only after the matching info request has run.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Alliance
{
    /// <summary>
    /// War, through the sovereignty battle screen's net tasks: a declaration needs a solar
    /// system open to player sovereignty that another guild holds, not a friend, and none in a
    /// battle; the battle then stands in its declaration, and ends, as the stand-in fights none,
    /// with the attackers' win: the defenders keep the solar system's lost report.
    /// </summary>
    [Collection("GameManager")]
    public class SovereignBattleTests
    {
        [Fact]
        public void AGuildDeclaresOnlyOnASovereigntySystemThatAnotherGuildNotItsFriendHolds()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            using (var ally = new GuildServerWorld.OtherPlayer(world, "ally", "Iris Vance"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                // Iron Vanguard's id comes from its create ack; the friend add and remove below
                // name it.
                var ironId = ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON", LanguageType = chinese, LogoInfo = new ProGuildLogoInfo() }).GuildInfo.BasicInfo.GuildId;

                // No guild holds Epsilon yet; Alpha is no sovereignty system.
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemHasNoOccupiedGuild, Cost(world, 25003));
                // The GM command makes Iron Vanguard the holder of 25003, so later cost requests
                // on it get past the no-holder check.
                Assert.Equal(0, ally.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMGUILDOCCUPY SolarSystemId 25003" }).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemIdError, Cost(world, 1001));
                // The holder asking the cost on its own system is refused with the self-target
                // code.
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarDestGuildIsSelf,
                    ally.Ask<GuildBattleDeclareCostAck>(new GuildBattleDeclareCostReq { BattleType = (int)GuildBattleType.SovereignBattle, SolarSystemId = 25003 }).Result);

                // A friend of the guild is not attacked.
                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.FriendAdd)).Result);
                // The start request checks the friend relation itself: with Iron Vanguard a
                // friend, it is refused even though no cost request on 25003 has succeeded yet.
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarDestGuildIsFriendly, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);
                // Removing the friend again is what lets the cost and the start below pass.
                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.FriendRemove)).Result);

                Assert.Equal(0, Cost(world, 25003));
                Assert.Equal(0, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);
                // A second start on the same system is refused by its battle status, because the
                // first battle already stands in Declaration.
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemBattleStatusError, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);

                // Refreshes the client's copy of 25003, from which the sovereign battle's simple
                // info is read.
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(25003, 0, 0, true)).m_result);
                var battle = world.Ctx.GetLBGuild().GetGuildSolarSystemInfo(25003).GetSovereignBattleSimpleInfo();
                Assert.Equal(GuildBattleStatus.Declaration, battle.m_status);
                Assert.Equal("Star Wardens", battle.m_attackerGuildInfo.m_name);
                Assert.Equal("Iron Vanguard", battle.m_defenderGuildInfo.m_name);
            }
        }

        [Fact]
        public void ADeclaredBattleEndsWithTheAttackersWinAndTheDefendersKeepTheirLostReport()
        {
            // Here the client plays the defender, Iron Vanguard, so it is the client's own lost
            // reports that are listed later; the attacker declares over the protocol.
            using (var world = new GuildServerWorld("ally", "Iris Vance"))
            using (var star = new GuildServerWorld.OtherPlayer(world, "leader", "Nova Reyes"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Iron Vanguard", "IRON", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                // The occupy is sent from the client's context, so Iron Vanguard holds 25003
                // before Star Wardens declares.
                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 25003"));
                Assert.Equal(0, star.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Star Wardens", CodeName = "STAR", LanguageType = chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                // This declaration is the world's first battle, which is why the report requests
                // below find instance 1 and not 2.
                Assert.Equal(0, star.Ask<GuildSovereignBattleStartAck>(new GuildSovereignBattleStartReq { SolarSystemId = 25003 }).Result);
                var lbGuild = world.Ctx.GetLBGuild();

                // The report of the battle while declared; another battle's is refused.
                Assert.Equal(0, world.Run(new GuildBattleReportInfoReqNetTask(1)).Result);
                var report = lbGuild.GetGuildBattleReportInfo(1);
                Assert.Equal(GuildBattleStatus.Declaration, report.m_status);
                Assert.Equal("Star Wardens", report.m_attackerGuildInfo.m_name);
                // One kill and loss entry for each of the two guilds, present already while
                // declared.
                Assert.Equal(2, report.m_guildKillLostStatInfoList.Count);
                Assert.Equal(ErrorCode.ErrCodeGuildBattleInstanceIdNotFound, world.Run(new GuildBattleReportInfoReqNetTask(2)).Result);
                Assert.Equal(0, world.Run(new SolarSystemLostReportListGetReqNetTask()).m_result);
                // While the battle is only declared, the defenders have no lost report.
                Assert.Empty(lbGuild.GetSovereignLostReportList());

                // Declaration and preparation (ConfigableConst 227 and 225) over, nobody has
                // defended it: the attackers have won and hold it, the defenders keep its report.
                for (var i = 0; i < 2; i++)
                {
                    // Each pass ticks the world for 5.3 s of wall time: two passes give 10.6 s,
                    // past the 10 s that the end time check below shows the two phases last.
                    var until = System.DateTime.Now.AddSeconds(5.3);
                    world.Tick(() => System.DateTime.Now >= until);
                }
                Assert.Equal(0, world.Run(new GuildBattleReportInfoReqNetTask(1)).Result);
                report = lbGuild.GetGuildBattleReportInfo(1);
                Assert.Equal(GuildBattleStatus.BattleEnd, report.m_status);
                Assert.True(report.m_isAttackerWin);
                // The end time is the start plus exactly 10 s, not the 10.6 s ticked, so it comes
                // from the phases and not from when the tick noticed.
                Assert.Equal(report.m_startTime.AddSeconds(10), report.m_endTime);
                Assert.Equal(0, world.Run(new SolarSystemLostReportListGetReqNetTask()).m_result);
                var lost = Assert.Single(lbGuild.GetSovereignLostReportList());
                Assert.Equal(25003, lost.m_solarSystemId);
                // The lost report is stamped with the battle's end time.
                Assert.Equal(report.m_endTime, lost.m_generateTime);
                Assert.Equal(0, world.Run(new LostReportGetReqNetTask(LostReportType.Sovereign, lost.m_instanceId)).Result);
                // A lost report id that was never made is refused, so the 0 of the Sovereign fetch
                // above rests on the id taken from the list.
                Assert.Equal(ErrorCode.ErrCodeLostReportNotFind, world.Run(new LostReportGetReqNetTask(LostReportType.Building, 99)).Result);
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(25003, 0, 0, true)).m_result);
                // After the refresh the holder is the attacker, Star Wardens.
                Assert.Equal("Star Wardens", lbGuild.GetGuildSolarSystemInfo(25003).m_occupyGuildInfo.m_guildName);
            }
        }

        /// <summary>
        /// Asks, from the client, the declaration cost of a sovereign battle on the given system
        /// and returns the result code, which is 0 when a declaration there passes the checks.
        /// </summary>
        private static int Cost(GuildServerWorld world, int solarSystemId)
        {
            return world.Run(new GuildBattleDeclareCostReqNetTask(solarSystemId, 0UL, GuildBattleType.SovereignBattle)).m_result;
        }
    }
}

using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using ProjectX.Tests.Guild;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Alliance
{
    /// <summary>
    /// README's sovereignty battle run: UnityHost with --input UnityHost/alliance-war.input, frame
    /// by frame from the start, after Iron Vanguard's leader has taken Epsilon with the GM command
    /// and deployed its headquarters there (as alliance-war-ally.input does): Star Wardens' guild
    /// star map on Epsilon starts a building battle on that headquarters from its building tab (a
    /// second one on it refused), then opens the sovereignty battle screen, whose declaration is asked its cost and confirmed; the screen
    /// then shows the battle the server sends, and so do the guild's war list and, once the guild
    /// founds an alliance, the alliance's battles, whose row opens the ended battle's report
    /// (the input's gone lines wait for its overview's phase tip to be hidden). The other
    /// guild's headquarters' row offers Attack, no Recycle or Upgrade. The battle
    /// screen stays open through the battle, after a stall at the login.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SovereignBattleInputTests
    {
        [Fact]
        public void TheGuildStarMapDeclaresASovereigntyBattleOnASolarSystemAnotherGuildHolds()
        {
            using (var run = new StationInputRun("alliance-war.input"))
            using (var first = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
            using (var second = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "trader", "Tess Moor"))
            using (var ally = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "ally", "Iris Vance"))
            {
                // Two guilds are founded first, so that Iron Vanguard is the server's third: the
                // player guilds' ids pass by the config's NPC guild 3 (Frontier Militia), guilds 1, 2, 4, 5.
                Assert.Equal(0, first.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Rock Harbor", CodeName = "ROCK",
                    LanguageType = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                Assert.Equal(0, second.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Fern Reach", CodeName = "FERN",
                    LanguageType = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                Assert.Equal(0, ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON",
                    LanguageType = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                Assert.Equal(0, ally.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMGUILDOCCUPY SolarSystemId 25003" }).Result);
                Assert.Equal(0, ally.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMGUILDADDITEM ItemType 8 ConfigId 34201 Count 1" }).Result);
                Assert.Equal(0, ally.Ask<GuildBuildingDeployUpgradeAck>(new GuildBuildingDeployUpgradeReq { SolarSystemId = 25003,
                    BuildingType = (int)GuildBuildingType.GuildBuildingType_GuildHQ }).Result);
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var reportSystem = run.CollectTexts("GalaxyGroup");
                var reportGuilds = run.CollectTexts("RightLostItem");
                var question = run.CollectTexts("ContentGroup");
                var rows = GuildBuildingInputTests.RowButtons(run);
                string pending;
                // The frame that takes the login's init ack stalls 0.3 s before handling
                // it, as on a loaded machine; the server's clock is still the one it was sent at.
                Action<LogType, string> stall = (type, text) =>
                {
                    if (text.StartsWith("OnPlayerInfoInitAck ret"))
                    {
                        System.Threading.Thread.Sleep(300);
                    }
                };
                Debug.LogWritten += stall;
                try
                {
                    // alliance-war.input's gone line waits until the screen's confirm box is closed before Declare.
                    Assert.True(run.RunThroughJob(99, out pending), pending);
                }
                finally
                {
                    Debug.LogWritten -= stall;
                }

                // The declaration's question names the holder, a player guild.
                Assert.Contains("确定对艾普西隆宣战吗？占领军团：[IRON]Iron Vanguard", question);
                Assert.Contains("已成功发起宣战", tips);
                // The building battle on Iron Vanguard's headquarters, and the second one refused.
                Assert.Contains("已成功发起入侵宣战", tips);
                Assert.Contains("该建筑正在战斗中，无法发起入侵", tips);
                Assert.Equal(new[] { "GuildBuildingForVisitor: JumpToButton DetailInfoButton AttackButton" }, rows);
                lock (run.Logs)
                {
                    Assert.DoesNotContain(run.Exceptions, line => line.Contains("GuildSovereignBattleStart"));
                    // The battle screen, open through the battle, asks again as a phase ends, each
                    // frame until the answer comes (it asked without end while the client's clock
                    // stood before the declaration).
                    Assert.InRange(run.Logs.Count(line => line.StartsWith("OnCurProgressFull")), 1, 10);
                }
                // The report the alliance's battle row opens, from the battle the server ended.
                Assert.Contains("艾普西隆", reportSystem);
                Assert.Contains("Star Wardens", reportGuilds);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBattleDeclareCostReq building battle solar system 25003 building 1 -> 0, cost 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBuildingBattleStartReq solar system 25003 building 1 -> 0, battle 1: guild 5 against guild 4"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBattleDeclareCostReq building battle solar system 25003 building 1 -> -2070, cost 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSolarSystemBattleInfoReq solar system 25003 -> 0, 1 battles"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBattleDeclareCostReq sovereign battle solar system 25003 -> 0, cost 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSovereignBattleStartReq solar system 25003 -> 0, battle 2: guild 5 against guild 4"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSolarSystemBattleInfoReq solar system 25003 -> 0, 2 battles"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBattleSimpleReportInfoReq -> 0, 1 listed"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceGuildBattleSimpleReportInfoReq alliance 1 -> 0, 1 battles"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("sovereign battle 2 on solar system 25003 ends: guild 5 wins against guild 4, the solar system passes to guild 5"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildBattleReportInfoReq battle 2 -> 0, solar system 25003, guild 5 against guild 4, status BattleEnd, 2 guilds' kills and losses"));
                }
            }
        }
    }
}

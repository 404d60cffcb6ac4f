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
    /// Job 3, war, through the sovereignty battle screen's net tasks: a declaration needs a solar
    /// system open to player sovereignty that another guild holds, not a friend, and none in a
    /// battle; the battle then stands in its declaration.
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
                var ironId = ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON", LanguageType = chinese, LogoInfo = new ProGuildLogoInfo() }).GuildInfo.BasicInfo.GuildId;

                // No guild holds Epsilon yet; Alpha is no sovereignty system.
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemHasNoOccupiedGuild, Cost(world, 25003));
                Assert.Equal(0, ally.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMGUILDOCCUPY SolarSystemId 25003" }).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemIdError, Cost(world, 1001));
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarDestGuildIsSelf,
                    ally.Ask<GuildBattleDeclareCostAck>(new GuildBattleDeclareCostReq { BattleType = (int)GuildBattleType.SovereignBattle, SolarSystemId = 25003 }).Result);

                // A friend of the guild is not attacked.
                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.FriendAdd)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarDestGuildIsFriendly, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);
                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.FriendRemove)).Result);

                Assert.Equal(0, Cost(world, 25003));
                Assert.Equal(0, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildSovereignWarSolarSystemBattleStatusError, world.Run(new GuildSovereignBattleStartUITask.GuildSovereignBattleStartReqNetTask(25003)).Result);

                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(25003, 0, 0, true)).m_result);
                var battle = ((LogicBlockGuildClient)world.Ctx.GetLBGuild()).GetGuildSolarSystemInfo(25003).GetSovereignBattleSimpleInfo();
                Assert.Equal(GuildBattleStatus.Declaration, battle.m_status);
                Assert.Equal("Star Wardens", battle.m_attackerGuildInfo.m_name);
                Assert.Equal("Iron Vanguard", battle.m_defenderGuildInfo.m_name);
            }
        }

        private static int Cost(GuildServerWorld world, int solarSystemId)
        {
            return world.Run(new GuildBattleDeclareCostReqNetTask(solarSystemId, 0UL, GuildBattleType.SovereignBattle)).m_result;
        }
    }
}

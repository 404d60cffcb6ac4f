using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// The mining box: the guild's daily mining balance time through the box's net tasks
    /// (GuildMiningBalanceTimeInfoReq, GuildMiningBalanceTimeResetReq); it is set once a mining
    /// cycle, a second reset is refused (-1972) and the time in force stays.
    /// </summary>
    [Collection("GameManager")]
    public class GuildMiningTests
    {
        [Fact]
        public void TheBalanceTimeIsSetOnceAMiningCycle()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var guild = world.Ctx.GetLBGuild();

                Assert.Equal(0, world.Run(new GuildMiningBalanceTimeInfoReqNetTask()).m_result);
                Assert.Equal(0, guild.GetGuildMiningBalanceTimeHour());
                Assert.Equal(0, world.Run(new GuildMiningBalanceTimeResetReqNetTask(2, 30)).m_result);
                Assert.Equal(2, guild.GetGuildMiningBalanceTimeHour());
                Assert.Equal(30, guild.GetGuildMiningBalanceTimeMinute());

                Assert.Equal(ErrorCode.ErrCodeGuildMiningBalanceTimeResetCDError, world.Run(new GuildMiningBalanceTimeResetReqNetTask(3, 0)).m_result);
                Assert.Equal(2, guild.GetGuildMiningBalanceTimeHour());

                // The war box reads the reinforcement end time from the guild's basic info, which
                // the set's ack keeps.
                Assert.Equal(0, world.Run(new GuildBattleReinforcementEndTimeSetReqNetTask(3, 0)).m_result);
                Assert.Equal(3, guild.GetGuildBaseInfo().m_reinforcementEndHour);
            }
        }
    }
}

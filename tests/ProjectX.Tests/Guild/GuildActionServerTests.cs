/*
 * Runs guild action requests against a GuildServerWorld in which a leader first founds a guild.
 * The error codes are checked in the order the guild gains what an action needs. The pirate
 * invasion in Epsilon is refused before the guild holds the system, then with only 50 points, then
 * for an unknown config id. After 150 more points it starts, one action is listed for Epsilon and
 * the points drop to 100, and its deletion is refused because it has not failed.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// A guild action, through the action screen's net tasks: an action starts only in a
    /// solar system the guild holds and for the information points it costs, which leave the
    /// guild's currency; the guild's actions list it, and an action that has not failed is not
    /// forgotten.
    /// </summary>
    [Collection("GameManager")]
    public class GuildActionServerTests
    {
        private const int Epsilon = 25003;
        private const int PirateInvasion = 34801;

        [Fact]
        public void AnActionStartsInAHeldSystemForItsInformationPoints()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new EllaLio.ProjectX.Protocol.ProGuildLogoInfo())).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildActionNeedSolarSystemSovereign, world.Run(new GuildActionCreateReq(PirateInvasion, Epsilon)).ActionCreateAck.Result);

                // The GM commands hand the guild the system and the points directly; each must be
                // accepted for the later codes to mean anything.
                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 25003"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDINFORMATIONPOINT Count 50"));
                Assert.Equal(ErrorCode.ErrCodeGuildInformationPointNotEnoughError, world.Run(new GuildActionCreateReq(PirateInvasion, Epsilon)).ActionCreateAck.Result);
                // An id with no config row, tried while the points are still short, gets the
                // config code rather than the points code.
                Assert.Equal(ErrorCode.ErrCodeGuildActionConfigIdNotFound, world.Run(new GuildActionCreateReq(PirateInvasion + 98, Epsilon)).ActionCreateAck.Result);

                Assert.True(world.Ctx.SendGMReq("GMGUILDADDINFORMATIONPOINT Count 150"));
                var created = world.Run(new GuildActionCreateReq(PirateInvasion, Epsilon)).ActionCreateAck;
                Assert.Equal(0, created.Result);
                Assert.Equal(Epsilon, created.GuildAction.SolarSystemId);
                var lb = world.Ctx.GetLBGuild();
                Assert.Single(lb.GetGuildActionInfos()[Epsilon]);
                // The new action has not failed, which is why the delete request at the end is
                // refused.
                Assert.False(GuildActionUITask.IsActionFailed(lb.GetGuildActionInfos()[Epsilon][0]));

                // The 100 points left the guild's 200.
                Assert.Equal(0, world.Run(new GuildCurrencyInfoReqNetTask(true)).m_result);
                // 50 + 150 = 200 points less the action's cost of 100 leave 100 after the currency
                // refresh.
                Assert.Equal(100UL, lb.GetSelfGuild().GetCurrencyInfo().m_informationPoint);

                Assert.Single(world.Run(new GuildActionInfoReq()).ActionInfoAck.GuildActionList);
                Assert.Equal(0, world.Run(new GuildActionInfoUpdateReqNetTask(created.GuildAction.InstanceId)).Ack.Result);
                Assert.Equal(ErrorCode.ErrCodeGuildActionNotFailedError, world.Run(new GuildActionDeleteReq(created.GuildAction.InstanceId)).ActionCreateAck.Result);
            }
        }
    }
}

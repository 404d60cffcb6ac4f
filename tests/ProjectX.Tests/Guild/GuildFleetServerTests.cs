using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Job 6, fleets, through the fleet screens' net tasks: the leader creates a fleet, the list
    /// shows it, the leader joins it (its commander, the fleet its own) and its details list the
    /// member; a second join and a fleet the guild does not have are refused.
    /// </summary>
    [Collection("GameManager")]
    public class GuildFleetServerTests
    {
        [Fact]
        public void AFleetIsCreatedJoinedByItsCommanderAndShown()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var guild = (LogicBlockGuildClient)world.Ctx.GetLBGuild();

                Assert.Equal(0, world.Run(new GuildFleetCreateReqNetTask("First Wing")).Result);
                Assert.Equal(0, world.Run(new GuildFleetListSimpleInfoReqNetTask()).Result);
                var fleet = Assert.Single(guild.GetGuildFleetSimpleInfoList);
                Assert.Equal("First Wing", fleet.m_fleetCustomName);
                Assert.Equal(0, fleet.m_fleetMemberCount);

                // The tab holds only the list's simple info: the join and the details are asked for
                // a fleet whose details have not come (the checks read the player in the members).
                Assert.Equal(0, world.Run(new GuildMemberListInfoReqNetTask()).Result);
                int err;
                Assert.True(guild.CheckForFleetMemberJoin(fleet.m_fleetInstanceId, out err));
                Assert.Equal(0, world.Run(new GuildFleetMemberJoinReqNetTask(fleet.m_fleetInstanceId)).Result);
                Assert.Equal(fleet.m_fleetInstanceId, guild.GetGuildFleetId());
                Assert.True(guild.CheckForFleetDetailInfoReq(world.Ctx.m_gameUserId, fleet.m_fleetInstanceId, out err));
                Assert.False(guild.CheckForFleetMemberJoin(fleet.m_fleetInstanceId + 1, out err));
                Assert.Equal(ErrorCode.ErrCodeGuildMemberAlreadyHasFleet, err);
                Assert.Equal(ErrorCode.ErrCodeGuildMemberAlreadyHasFleet, world.Run(new GuildFleetMemberJoinReqNetTask(fleet.m_fleetInstanceId)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFleetNotExist, world.Run(new GuildFleetDetailInfoReqNetTask(fleet.m_fleetInstanceId + 1)).Result);

                Assert.Equal(0, world.Run(new GuildFleetDetailInfoReqNetTask(fleet.m_fleetInstanceId)).Result);
                var member = Assert.Single(guild.GetGuildFleetInfo(fleet.m_fleetInstanceId).m_fleetMemberList);
                Assert.True(member.CheckFleetPosition(FleetPosition.FleetPosition_Commander));
                Assert.Equal(0, world.Run(new GuildFleetListSimpleInfoReqNetTask()).Result);
                Assert.Equal("Ada Stone", guild.GetGuildFleetSimpleInfoList.Single().m_fleetCommanderName);

                // The member's own setting is kept: the details' panel asks it again.
                Assert.Equal(0, world.Run(new PlayerGuildFleetSettingUpdateReqNetTask(GuildFleetPersonalSetting.RefuseJumping)).Result);
                Assert.Equal(0, world.Run(new OpenGuildFleetDetailInfoPanelNetTask(fleet.m_fleetInstanceId)).PlayerGuildFleetSettingResult);
                Assert.Equal(GuildFleetPersonalSetting.RefuseJumping, guild.GetGuildFleetSetting());
            }
        }
    }
}

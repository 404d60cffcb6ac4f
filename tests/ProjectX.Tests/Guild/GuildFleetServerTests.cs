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
    /// Fleets, through the fleet screens' net tasks: the leader creates a fleet, the list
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
                var guild = world.Ctx.GetLBGuild();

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

        /// <summary>
        /// The fleet's commands change the fleet the stand-in keeps and the client's
        /// guild block: a rename, the commander's settings and positions; a setting to the value
        /// it has, an empty name and a fleet dismissed are refused with the client's codes.
        /// </summary>
        [Fact]
        public void TheFleetsCommandsChangeItAndRefuseWhatItsStateRefuses()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var guild = world.Ctx.GetLBGuild();
                Assert.Equal(0, world.Run(new GuildFleetCreateReqNetTask("First Wing")).Result);
                Assert.Equal(0, world.Run(new GuildFleetCreateReqNetTask("Second Wing")).Result);
                Assert.Equal(0, world.Run(new GuildFleetListSimpleInfoReqNetTask()).Result);
                var first = guild.GetGuildFleetSimpleInfoList[0].m_fleetInstanceId;
                var second = guild.GetGuildFleetSimpleInfoList[1].m_fleetInstanceId;
                Assert.Equal(0, world.Run(new GuildMemberListInfoReqNetTask()).Result);
                Assert.Equal(0, world.Run(new GuildFleetMemberJoinReqNetTask(first)).Result);
                Assert.Equal(0, world.Run(new GuildFleetDetailInfoReqNetTask(first)).Result);

                // The fleet tab's rename and dismiss are offered on fleets whose details have not come.
                int err;
                Assert.True(guild.CheckForFleetRename(second, "Rearguard", out err));
                Assert.Equal(0, world.Run(new GuildFleetRenameReqNetTask(second, "Rearguard")).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFleetNameIllegal, world.Run(new GuildFleetRenameReqNetTask(second, " ")).Result);
                Assert.Equal(0, world.Run(new GuildFleetListSimpleInfoReqNetTask()).Result);
                Assert.Equal("Rearguard", guild.GetGuildFleetSimpleInfoList[1].m_fleetCustomName);
                Assert.True(guild.CheckForFleetDismiss(second, out err));
                Assert.Equal(0, world.Run(new GuildFleetDismissReqNetTask(second)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFleetNotExist, world.Run(new GuildFleetRenameReqNetTask(second, "Gone")).Result);
                Assert.Equal(0, world.Run(new GuildFleetListSimpleInfoReqNetTask()).Result);
                Assert.Single(guild.GetGuildFleetSimpleInfoList);

                // The commander's settings: a new value is kept, the same one refused.
                Assert.Equal(0, world.Run(new GuildFleetSetAllowToJoinFleetManualReqNetTask(first, false)).Result);
                Assert.False(guild.IsGuildFleetAllowToJoinFleetManual(first));
                Assert.Equal(ErrorCode.ErrCodeGuildFleetAllowToJoinManualSettingIgnored, world.Run(new GuildFleetSetAllowToJoinFleetManualReqNetTask(first, false)).Result);
                Assert.Equal(0, world.Run(new GuildFleetSetFormationTypeReqNetTask(first, 2)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFleetFormationSettingIgnored, world.Run(new GuildFleetSetFormationTypeReqNetTask(first, 2)).Result);

                // Positions: the commander takes the navigator's post too, then gives it up.
                var navigator = new GuildFleetMemberInfo { m_memberGameUserId = world.Ctx.m_gameUserId };
                navigator.SetFleetPosition(FleetPosition.FleetPosition_Navigator);
                Assert.Equal(0, world.Run(new GuildFleetSetInternalPositionsReqNetTask(first, navigator)).Result);
                var self = guild.GetGuildFleetInfo(first).m_fleetMemberList.Single();
                Assert.True(self.CheckFleetPosition(FleetPosition.FleetPosition_Navigator));
                Assert.True(self.CheckFleetPosition(FleetPosition.FleetPosition_Commander));
                var navigatorPost = new System.Collections.Generic.List<uint> { (uint)FleetPosition.FleetPosition_Navigator };
                Assert.Equal(0, world.Run(new GuildFleetMemberRetireReqNetTask(first, world.Ctx.m_gameUserId, navigatorPost)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFleetMemberHasNoPosition, world.Run(new GuildFleetMemberRetireReqNetTask(first, world.Ctx.m_gameUserId, navigatorPost)).Result);

                // The details asked again show what the commands left.
                Assert.Equal(0, world.Run(new GuildFleetDetailInfoReqNetTask(first)).Result);
                Assert.False(guild.GetGuildFleetInfo(first).m_allowToJoinFleetManual);
                Assert.Equal(2, guild.GetGuildFleetFormationType(first));
                Assert.False(guild.GetGuildFleetInfo(first).m_fleetMemberList.Single().CheckFleetPosition(FleetPosition.FleetPosition_Navigator));
            }
        }
    }
}

/*
 * Builds one guild with three members and one fleet, then checks the guild's fleet rules against
 * that state. World() first feeds a member list ack, which gives each member a job and a fleet id,
 * and then seeds fleet 31 with its positions, so the membership and the fleet agree. Each test
 * builds its own world. Each check returns a bool and, when it refuses, an error code through its
 * out parameter, and the tests compare that code after each false result.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Guild
{
    // The guild's side of the fleet checks: members and their jobs, the fleet and its positions.
    [Collection("GameManager")]
    public class GuildFleetTests
    {
        /// <summary>
        /// Shared by the members' GuildFleetId and the fleet info, which is what links the two;
        /// FleetId + 1 is a fleet the guild does not have.
        /// </summary>
        private const ulong FleetId = 31;

        // "lead" (leader) commands fleet 31, "crew" (no rights) navigates it, "mate" (no rights) is
        // in the guild but not in the fleet.
        private static GuildWorld World()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            var members = new GuildMemberListInfoAck();
            members.MemberList.Add(new ProGuildMemberInfo { GameUserId = "lead", Jobs = { (int)GuildJobType.GuildJobType_Leader }, GuildFleetId = FleetId });
            members.MemberList.Add(new ProGuildMemberInfo { GameUserId = "crew", Jobs = { (int)GuildJobType.GuildJobType_Default }, GuildFleetId = FleetId });
            // No GuildFleetId here, so mate is in the guild but outside fleet 31.
            members.MemberList.Add(new ProGuildMemberInfo { GameUserId = "mate", Jobs = { (int)GuildJobType.GuildJobType_Default } });
            world.LB.OnGuildMemberListInfoAck(members);

            // Self-joins are switched off, which the last assertion of the second test relies on.
            var fleet = new GuildFleetInfo { m_fleetInstanceId = FleetId, m_allowToJoinFleetManual = false };
            var lead = new GuildFleetMemberInfo { m_memberGameUserId = "lead" };
            lead.SetFleetPosition(FleetPosition.FleetPosition_Commander);
            var crew = new GuildFleetMemberInfo { m_memberGameUserId = "crew" };
            crew.SetFleetPosition(FleetPosition.FleetPosition_Navigator);
            fleet.m_fleetMemberList.Add(lead);
            fleet.m_fleetMemberList.Add(crew);
            // Seeds the fleet with an empty dynamic member list.
            world.LB.InitGuildFleetDS(FleetId, 1, 1, fleet, new List<GuildFleetMemberDynamicInfo>());
            return world;
        }

        [Fact]
        public void FleetsAreCreatedByMembersWhoseJobAllowsIt()
        {
            var guild = World().Guild;
            int err;
            Assert.True(guild.CheckForFleetCreating("lead", out err));
            Assert.False(guild.CheckForFleetCreating("crew", out err));
            Assert.Equal(ErrorCode.ErrCodeGuildPermissionDenied, err);
            // "someone" is not in the member list, so the refusal code differs from crew's.
            Assert.False(guild.CheckForFleetCreating("someone", out err));
            Assert.Equal(ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild, err);
        }

        [Fact]
        public void FleetOrdersComeFromTheHoldersOfTheirPositions()
        {
            var guild = World().Guild;
            int err;
            // Jumps: the commander or the navigator; targets: the commander or the fire controller.
            Assert.True(guild.CheckForGuildFleetMembersJumping("crew", FleetId, out err));
            // Crew holds only the navigator post, so a jump is allowed but a focus target is
            // refused.
            Assert.False(guild.CheckForGuildFleetFireFocusTarget("crew", FleetId, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetNotPermission, err);
            Assert.False(guild.CheckForGuildFleetMembersJumping("mate", FleetId, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetPlayerNotBelowToFleet, err);
            // The fleet id here is 32, which the guild does not know.
            Assert.False(guild.CheckForGuildFleetMembersJumping("lead", FleetId + 1, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetNotExist, err);

            // A position passes from its holder to a fleet member who lacks it.
            Assert.True(guild.CheckForGuildFleetTransferPosition("lead", FleetId, "crew", FleetPosition.FleetPosition_Commander, out err));
            // Crew does not hold the commander post, so crew cannot pass it on.
            Assert.False(guild.CheckForGuildFleetTransferPosition("crew", FleetId, "lead", FleetPosition.FleetPosition_Commander, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetMemberHasNoPosition, err);
            // The target already holds the navigator post being transferred.
            Assert.False(guild.CheckForGuildFleetTransferPosition("crew", FleetId, "crew", FleetPosition.FleetPosition_Navigator, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetMemberAlreadyHasPosition, err);
            // Mate is in the guild but not in fleet 31, so mate cannot be the target.
            Assert.False(guild.CheckForGuildFleetTransferPosition("lead", FleetId, "mate", FleetPosition.FleetPosition_Commander, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildTargetMemberNotFound, err);

            // This fleet takes no one who asks by themselves.
            Assert.False(guild.CheckForFleetMemberJoin("mate", FleetId, out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFleetNotAllowToJoinManual, err);
        }
    }
}

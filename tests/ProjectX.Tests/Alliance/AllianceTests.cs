using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Alliance
{
    /// <summary>
    /// The alliance: a guild leader founds an alliance through the founding screen's net
    /// task (an empty name refused), invites a second guild, whose leader accepts; the alliance
    /// lists both guilds; only the leader guild invites; the other guild leaves.
    /// </summary>
    [Collection("GameManager")]
    public class AllianceTests
    {
        [Fact]
        public void ALeaderFoundsAnAllianceInvitesAGuildThatJoinsAndLeaves()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            using (var ally = new GuildServerWorld.OtherPlayer(world, "ally", "Iris Vance"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var iron = ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON", LanguageType = chinese, LogoInfo = new ProGuildLogoInfo() });
                Assert.Equal(0, iron.Result);
                var ironId = iron.GuildInfo.BasicInfo.GuildId;

                // The server refuses an empty name as the founding form does.
                Assert.Equal(-2600, ally.Ask<AllianceCreateAck>(new AllianceCreateReq { AllianceName = "", LanguageType = chinese }).Result);
                Assert.Equal(0, world.Run(new AllianceCreateReqNetworkTask("Orion Compact", chinese, new ProAllianceLogoInfo())).Result);
                var allianceId = world.Ctx.GetLBGuild().GetAllianceId();
                Assert.NotEqual(0u, allianceId);
                // A guild outside any alliance invites no one.
                Assert.Equal(-2615, ally.Ask<AllianceInviteAck>(new AllianceInviteReq { AllianceId = allianceId, GuildId = 1 }).Result);

                ally.Messages.Clear();
                Assert.Equal(0, world.Run(new AllianceInviteReqNetworkTask(allianceId, ironId)).Result);
                var invite = ally.Wait<GuildAllianceInviteUnreadNtf>().Invite;
                Assert.Equal("Orion Compact", invite.AllianceName);
                Assert.Equal(0, ally.Ask<AllianceInviteAcceptAck>(new AllianceInviteAcceptReq { AllianceId = allianceId, InstanceId = invite.InstanceId }).Result);

                Assert.Equal(0, world.Run(new AllianceInfoReqNetworkTask(allianceId)).Result);
                var alliance = world.Ctx.GetLBGuild().GetAllianceInfo();
                Assert.Equal(new[] { "Star Wardens", "Iron Vanguard" }, alliance.m_memberList.Select(member => member.m_guildInfo.m_name));

                // A member guild that does not lead the alliance invites no one.
                Assert.Equal(-2603, ally.Ask<AllianceInviteAck>(new AllianceInviteReq { AllianceId = allianceId, GuildId = 1 }).Result);
                Assert.Equal(0, ally.Ask<AllianceMemberLeaveAck>(new AllianceMemberLeaveReq { AllianceId = allianceId }).Result);
                world.Run(new AllianceInfoReqNetworkTask(allianceId));
                Assert.Single(world.Ctx.GetLBGuild().GetAllianceInfo().m_memberList);
            }
        }

        [Fact]
        public void TwentyAlliancesNotCachedAreAskedForInOneRequest()
        {
            using (var world = new GuildServerWorld("reader", "Lena Brook"))
            {
                // Twenty ids fill one page of 20 exactly, so no second, empty page is asked for.
                var acks = 0;
                world.Ctx.EventOnAllianceSimpleInfoGetAck += result => acks++;
                var ids = Enumerable.Range(901, 20).Select(id => (uint)id).ToList();
                Assert.Equal(0, world.Run(new AllianceSimpleInfoGetReqNetTask(ids)).Result);
                Assert.Equal(1, acks);
            }
        }
    }
}

/*
 * Runs two guild flows end to end against a GuildServerWorld. The leader acts through the client's
 * net tasks and UI task, while each OtherPlayer sends raw protocol requests and waits for their
 * answers or notices. The first test applies to a guild that needs confirmation, and the leader
 * consents from the apply list. The second test joins an open guild, then logs the member out and
 * back in to read its guild again.
 */
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Search and join: a second player finds the guild by its code and applies
    /// (GuildJoinReq, as the search list's apply button sends it); the leader's apply list
    /// (GuildMemberApplyForListUITask's request and its confirm net task) takes it in, and the new
    /// member hears of its guild (GuildJoinNtf).
    /// </summary>
    [Collection("GameManager")]
    public class GuildJoinTests
    {
        [Fact]
        public void ASecondPlayerAppliesAndTheLeaderTakesItInFromTheApplyList()
        {
            // Both clients share one server, and the inner using disposes the recruit before the
            // world.
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            using (var recruit = new GuildServerWorld.OtherPlayer(world, "recruit", "Kai Moreno"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                // NeedConfirm turns a join into an application that the leader must take in; a
                // result of 0 means success throughout.
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.NeedConfirm, new ProGuildLogoInfo())).Result);
                var lbGuild = world.Ctx.GetLBGuild();

                // With SearchGuildName false the key is given as the code "STAR", and the Single
                // call below fails unless exactly one guild matches.
                var found = recruit.Ask<GuildSearch4JoinAck>(new GuildSearch4JoinReq { Key = "STAR", LanguageType = chinese, SearchGuildName = false });
                var guildId = found.GuildList.Single().Guid;
                Assert.Equal(lbGuild.GetGuildId(), guildId);
                Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guildId }).Result);
                // The application shows in the search list as applied, and is not made twice.
                Assert.Contains(guildId, recruit.Ask<GuildSearch4JoinAck>(new GuildSearch4JoinReq { Key = "STAR", LanguageType = chinese }).SelfApplyList);
                Assert.Equal(-1802, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guildId }).Result);

                // The value stays null until the callback reports; Tick drives the leader's client
                // until then, and the reported value must be true.
                bool? listed = null;
                GuildMemberApplyForListUITask.RequestApplyForList(true, ok => listed = ok);
                world.Tick(() => listed != null);
                Assert.True(listed);
                // RequestApplyForList has filled the leader's client-side guild block, which holds
                // exactly one application, from the recruit.
                var application = lbGuild.GetApplyListInfo().applyList.Single();
                Assert.Equal("recruit", application.m_basicInfo.m_playerGameUserId);
                Assert.Equal("Kai Moreno", application.m_playerSimplestInfo.m_name);

                Assert.Equal(0, world.Run(new GuildJoinApplyConfirmtReqNetTask("recruit", true)).Result);
                // Wait blocks on the recruit's connection until the acceptance notice arrives.
                Assert.Equal(guildId, recruit.Wait<GuildJoinNtf>().BasicInfo.GuildId);
                // Two members: the leader and the recruit just taken in.
                Assert.Equal(2, recruit.Ask<GuildSearch4JoinAck>(new GuildSearch4JoinReq { Key = "STAR", LanguageType = chinese }).GuildList.Single().MemberCount);
                // The application is gone: a second consent finds none.
                Assert.Equal(-1810, world.Run(new GuildJoinApplyConfirmtReqNetTask("recruit", true)).Result);
            }
        }

        [Fact]
        public void AMemberLoggingInAgainIsToldItsGuild()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                // AutoJoin admits a join request at once, with no apply list step.
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                uint guildId;
                // Disposing this client ends its session, so the next one is a second login of the
                // same user id, this time with a null name.
                using (var recruit = new GuildServerWorld.OtherPlayer(world, "recruit", "Kai Moreno"))
                {
                    // A guild anyone may join takes the player at once.
                    guildId = recruit.Ask<GuildSearch4JoinAck>(new GuildSearch4JoinReq { LanguageType = chinese }).GuildList.Single().Guid;
                    Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guildId }).Result);
                    Assert.Equal(guildId, recruit.Wait<GuildJoinNtf>().BasicInfo.GuildId);
                }
                using (var again = new GuildServerWorld.OtherPlayer(world, "recruit", null))
                {
                    // PlayerInfoInitReq is answered by PlayerInfoInitEndNtf, and GuildSelfInfoNtf
                    // is then awaited on the same connection.
                    again.Ask<PlayerInfoInitEndNtf>(new PlayerInfoInitReq());
                    var self = again.Wait<GuildSelfInfoNtf>().BasicInfo;
                    Assert.Equal(guildId, self.GuildId);
                    // Still two, so the membership kept from the first session is counted.
                    Assert.Equal(2, self.MemberCount);
                    Assert.Equal(0, again.Ask<PlayerGuildInfoInitAck>(new PlayerGuildInfoInitReq()).Result);
                }
            }
        }
    }
}

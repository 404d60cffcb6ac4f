/*
 * Runs a leader's client against a GuildServerWorld in which a second player founds Iron Vanguard
 * over the raw protocol. The test sends diplomacy update net tasks and checks each result code.
 * The client's enemy view is read only after a detail info request, so each change is followed by
 * that request before the list is asserted.
 */
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Alliance
{
    /// <summary>
    /// Diplomacy: the guild leader sets another guild as the guild's enemy through the
    /// diplomacy screens' net task (once; never its own guild), the enemy list shows it, and the
    /// leader clears it.
    /// </summary>
    [Collection("GameManager")]
    public class GuildDiplomacyTests
    {
        [Fact]
        public void ALeaderSetsAGuildAsEnemyListsItAndClearsIt()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            using (var ally = new GuildServerWorld.OtherPlayer(world, "ally", "Iris Vance"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                // Ask sends the protocol request straight from the second player and returns its
                // ack, whose guild id is the target of the diplomacy requests below.
                var iron = ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON", LanguageType = chinese, LogoInfo = new ProGuildLogoInfo() });
                var ironId = iron.GuildInfo.BasicInfo.GuildId;
                var ownId = world.Ctx.GetLBGuild().GetGuildId();

                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.EnemyAdd)).Result);
                // Repeating the same add is refused with -1833, and the list checked below still
                // holds a single entry.
                Assert.Equal(-1833, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.EnemyAdd)).Result);
                // Naming the leader's own guild is refused with -1835, here with a friend add
                // rather than an enemy add.
                Assert.Equal(-1835, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ownId, 0, DeplomacyOptType.FriendAdd)).Result);
                // Refreshes the client's diplomacy view, from which the enemy names are read.
                Assert.Equal(0, world.Run(new GuildDiplomacyDetailInfoReqNetTask(false, 0)).Result);
                Assert.Equal(new[] { "Iron Vanguard" }, world.Ctx.GetLBGuild().GuildDiplomacyEnemyViewInfo.m_enemyGuild.Select(guild => guild.m_name));

                Assert.Equal(0, world.Run(new GuildDiplomacyUpdateReqNetTask(null, ironId, 0, DeplomacyOptType.EnemyRemove)).Result);
                // Without this refresh the view would still hold Iron Vanguard from the earlier
                // request.
                Assert.Equal(0, world.Run(new GuildDiplomacyDetailInfoReqNetTask(false, 0)).Result);
                Assert.Empty(world.Ctx.GetLBGuild().GuildDiplomacyEnemyViewInfo.m_enemyGuild);
            }
        }
    }
}

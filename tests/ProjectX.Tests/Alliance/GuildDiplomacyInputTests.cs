using System;
using System.Collections.Generic;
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
    /// README's guild diplomacy run: UnityHost with --input UnityHost/alliance-diplomacy.input,
    /// frame by frame from the start, beside the leader of Iron Vanguard on the same server: the
    /// guild's diplomacy screen finds IRON, sets it as enemy and clears it; its guild screen's
    /// relation panel sets it as friend and clears it. Its own guild found before offers no relation
    /// (no request is refused with -1835), and IRON's enemy tap in
    /// the row the search fills again sends its request. With a third guild on the server (as
    /// alliance-third.input founds it), the search by the code R shows all three rows (its Viewport
    /// had no size, so two showed).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildDiplomacyInputTests
    {
        [Fact]
        public void TheDiplomacyScreensSetAGuildAsEnemyAndFriendAndClearIt()
        {
            using (var run = new StationInputRun("alliance-diplomacy.input"))
            using (var ally = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "ally", "Iris Vance"))
            using (var pilot = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
            {
                Assert.Equal(0, ally.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Iron Vanguard", CodeName = "IRON",
                    LanguageType = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                Assert.Equal(0, pilot.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Rock Harbor", CodeName = "ROCK",
                    LanguageType = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, LogoInfo = new ProGuildLogoInfo() }).Result);
                // The most rows the search list showed at once.
                int searchRows = 0;
                run.OnFrame += () =>
                {
                    searchRows = Math.Max(searchRows, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(),
                        t => t.name == "DiplomacyItemUIPrefab(Clone)" && t.parent != null && t.parent.name == "Content"
                            && t.parent.parent.parent.parent.name == "SearchGroup").Length);
                };
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);

                Assert.Contains("已将其设为军团敌对", tips);
                Assert.Contains("已将其设为军团友好", tips);
                Assert.Equal(3, searchRows);
                lock (run.ServerLog)
                {
                    // The empty search sent nothing: R, STAR once and IRON twice, by the user.
                    Assert.Equal(4, run.ServerLog.FindAll(line => line.Contains("GuildSearchReq")).Count);
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSearchReq \"R\" by code -> 3 guilds"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildDiplomacyUpdateReq") && line.EndsWith("-> -1835"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildDiplomacyDetailInfoReq enemies -> 0, 1 guilds, 0 alliances, 0 players"));
                    foreach (var opt in new[] { "EnemyAdd", "EnemyRemove", "FriendAdd", "FriendRemove" })
                    {
                        Assert.Contains(run.ServerLog, line => line.Contains("GuildDiplomacyUpdateReq " + opt + " guild 1 ") && line.EndsWith("-> 0"));
                    }
                }
            }
        }
    }
}

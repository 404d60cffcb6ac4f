using System;
using System.IO;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Guild;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Alliance
{
    /// <summary>
    /// README's alliance runs on one server: alliance-ally.input (the "ally" account) founds Iron
    /// Vanguard, alliance.input founds Orion Compact and invites it, and alliance-join.input (the
    /// ally again) joins: the alliance's members' screen lists both guilds (its Viewport had no
    /// size, so its list laid out one row). Issue 67: with a third guild on the server (as
    /// alliance-third.input founds it), the guild list tab's search lists all three (its Viewport
    /// had no size either).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class AllianceInputTests
    {
        [Fact]
        public void TheJoinedGuildsMembersScreenListsBothGuilds()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", "alliance-ally.setting.json")))
            {
                dir = dir.Parent;
            }
            var setting = File.ReadAllText(Path.Combine(dir.FullName, "UnityHost", "alliance-ally.setting.json"));
            using (var run = new StationInputRun("alliance-ally.input"))
            {
                // Each start of the ally's runs takes its setting; the most member and guild list rows
                // shown at once.
                var ally = true;
                GameManager set = null;
                int memberRows = 0, guildRows = 0;
                run.OnFrame = () =>
                {
                    if (ally && GameManager.Instance != null && GameManager.Instance != set)
                    {
                        set = GameManager.Instance;
                        Newtonsoft.Json.JsonConvert.PopulateObject(setting, set.GameClientSetting);
                    }
                    memberRows = Math.Max(memberRows, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(),
                        t => t.name == "AllianceMemberItemUIPrefab" && t.parent != null && t.parent.name == "Content").Length);
                    guildRows = Math.Max(guildRows, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(),
                        t => t.name == "AllianceGuildForInviteItemUIPrefab" && t.parent != null && t.parent.name == "Content").Length);
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                ally = false;
                Assert.True(run.RunThroughJob(99, out pending, "alliance.input"), pending);
                Assert.Equal(1, memberRows);
                using (var pilot = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
                {
                    Assert.Equal(0, pilot.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Rock Harbor", CodeName = "ROCK", LanguageType = 2, LogoInfo = new ProGuildLogoInfo() }).Result);
                }
                ally = true;
                Assert.True(run.RunThroughJob(99, out pending, "alliance-join.input"), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceInviteAcceptReq alliance 1 invite 1 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSearchReq \"R\" by code -> 3 guilds"));
                }
                Assert.Equal(2, memberRows);
                Assert.Equal(3, guildRows);
            }
        }
    }
}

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
    /// size, so its list laid out one row). With a third guild on the server (as
    /// alliance-third.input founds it), the guild list tab's search lists all three (its Viewport
    /// had no size either). The third guild joins as well (through its own connection),
    /// and the leader's run
    /// (alliance-lead.input) sends the alliance a chat message and a mail, finds it through the
    /// diplomacy search, removes a guild, hands the alliance over and leaves.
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
            var allySetting = File.ReadAllText(Path.Combine(dir.FullName, "UnityHost", "alliance-ally.setting.json"));
            using (var run = new StationInputRun("alliance-ally.input"))
            {
                // Each start of another account's runs takes its setting (null: the shipped "player");
                // the most member and guild list rows shown at once.
                var setting = allySetting;
                GameManager set = null;
                int memberRows = 0, guildRows = 0;
                run.OnFrame = () =>
                {
                    if (setting != null && GameManager.Instance != null && GameManager.Instance != set)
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
                // The third guild is founded before the alliance, which invites it too; its
                // leader joins through its own connection, as alliance-rock.input does from the screens.
                using (var pilot = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
                {
                    Assert.Equal(0, pilot.Ask<GuildCreateAck>(new GuildCreateReq { Name = "Rock Harbor", CodeName = "ROCK", LanguageType = 2, LogoInfo = new ProGuildLogoInfo() }).Result);
                    setting = null;
                    // The management screen's rename panel and logo editor show their costs.
                    var renameCosts = run.CollectTexts("ModificationName");
                    var logoCosts = run.CollectTexts("ConfirmButton");
                    var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                    Assert.True(run.RunThroughJob(99, out pending, "alliance.input"), pending);
                    Assert.Equal(1, memberRows);
                    Assert.Contains("1000", renameCosts);
                    Assert.Contains("500", logoCosts);
                    Assert.Contains("军团贸易币不足", tips);
                    lock (run.ServerLog)
                    {
                        // The guild's empty wallet pays no rename (ConfigableConst 257).
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceNameSetReq alliance 1 \"Orion Pact\" -> -2608, cost 0"));
                        // The announcement's Yes closes the box, its Yes/No row too.
                        Assert.Contains(run.ServerLog, line => line.EndsWith("\"Hold the line\" -> 0"));
                    }
                    setting = allySetting;
                    Assert.True(run.RunThroughJob(99, out pending, "alliance-join.input"), pending);
                    lock (run.ServerLog)
                    {
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceInviteAcceptReq alliance 1 invite 1 -> 0"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("GuildSearchReq \"R\" by code -> 3 guilds"));
                    }
                    Assert.Equal(2, memberRows);
                    Assert.Equal(3, guildRows);
                    // [ROCK] joins too (alliance-rock.input's step); the leader's run chats and
                    // mails to the alliance, finds it by name, removes a member guild, hands the
                    // alliance over and leaves it.
                    Assert.Equal(0, pilot.Ask<AllianceInviteAcceptAck>(new AllianceInviteAcceptReq { AllianceId = 1, InstanceId = 2 }).Result);
                    setting = null;
                    Assert.True(run.RunThroughJob(99, out pending, "alliance-lead.input"), pending);
                    lock (run.ServerLog)
                    {
                        Assert.Contains(run.ServerLog, line => line.EndsWith("Chat alliance (Text) \"Hello allies\" -> 0"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceSearchReq \"orion\" -> 1 alliances"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceMailSendReq \"Muster\" -> 0, 3 receivers"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceMemberRemoveReq alliance 1 guild 2 -> 0"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceLeaderTransferReq alliance 1 guild 1 -> 0"));
                        Assert.Contains(run.ServerLog, line => line.EndsWith("AllianceMemberLeaveReq alliance 1 -> 0"));
                    }
                    Assert.Equal(3, memberRows);
                }
            }
        }
    }
}

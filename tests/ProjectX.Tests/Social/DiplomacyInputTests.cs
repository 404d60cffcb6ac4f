using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's personal relations run: UnityHost with --input UnityHost/social-diplomacy.input,
    /// frame by frame from the start, beside the second player (Kai Morrow) on the same server:
    /// the relations screen's player search finds him, his row's friend toggle makes him a friend,
    /// the friend list shows him and its delete button removes him. The input's gone
    /// lines wait for the explanation and the sort panels to be hidden. They wait for the
    /// sort entries' marks to follow the filter, for the search row's NoPermission (personal
    /// relations need none), the friend row's toggles and one's own row's toggles to be hidden.
    /// After the input, a player search that gets no answer keeps the rows shown before it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class DiplomacyInputTests
    {
        [Fact]
        public void TheSearchedPlayerBecomesAFriendIsListedAndIsRemoved()
        {
            using (var run = new StationInputRun("social-diplomacy.input"))
            {
                var second = new SocialInputRun.SecondPlayer(run.Server.TcpPort);
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var friendRows = new HashSet<string>();
                run.OnFrame += () =>
                {
                    second.Tick();
                    foreach (var text in Object.FindObjectsOfType<Text>())
                    {
                        // A row of the friend (or enemy) list: RelationGroup/DiplomacyItemList/Viewport/Content/row/ItemInfo/NameText.
                        var list = text.name == "NameText" ? text.transform.parent?.parent?.parent?.parent?.parent?.parent : null;
                        if (list != null && list.name == "RelationGroup" && text.transform.parent.parent.parent.name == "Content")
                        {
                            friendRows.Add(text.text);
                        }
                    }
                };
                string pending;
                try
                {
                    Assert.True(run.RunThroughJob(99, out pending), pending);
                }
                finally
                {
                    second.Close();
                }
                lock (run.ServerLog)
                {
                    // The empty search sent nothing; the name found the other player.
                    Assert.Equal(new[] { "PlayerSearchReq \"Kai Morrow\" -> Kai Morrow", "PlayerSearchReq \"Nova Reyes\" -> Nova Reyes" }, run.ServerLog.FindAll(line => line.Contains("PlayerSearchReq")).ConvertAll(line => line.Substring(line.IndexOf("PlayerSearchReq"))));
                    // One's own row offers no relation, so none is asked for oneself.
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("PlayerDiplomacyUpdateReq EnemyAdd Nova Reyes"));
                    Assert.Single(run.ServerLog.FindAll(line => line.EndsWith("PlayerDiplomacyUpdateReq FriendAdd Kai Morrow -> 0, friends 1, enemies 0")));
                    Assert.Single(run.ServerLog.FindAll(line => line.EndsWith("PlayerSimpleInfoGetReq 1 players -> 0, 1 found")));
                    Assert.Single(run.ServerLog.FindAll(line => line.EndsWith("PlayerDiplomacyUpdateReq FriendRemove Kai Morrow -> 0, friends 0, enemies 0")));
                    // The search type taken back to guild code searches guilds.
                    Assert.Single(run.ServerLog.FindAll(line => line.EndsWith("GuildSearchReq \"FORG\" by code -> 0 guilds")));
                }
                Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SetPersonalDiplomacyFriend), tips);
                Assert.Contains("Kai Morrow", friendRows);
                // No row is left in the search list that the empty guild search cleared.
                Assert.DoesNotContain(Object.FindObjectsOfType<Text>(), text => text.name == "NameText" && text.transform.parent?.parent?.parent?.parent?.parent?.parent?.name == "SearchGroup");
                // The client applied both acks: the friend list is empty again.
                var ctx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
                Assert.Empty(((LogicBlockDiplomacyClient)ctx.GetLBDiplomacy()).GetPlayerDiplomacyFriendPlayerIdList());

                // A player search that gets no answer in its 10 s (the server held on its log) keeps
                // the rows shown before it: Kai Morrow's row still makes him a friend.
                const string search = "DiplomacyManagementUILayer/DiplomacyManagementUIPrefab/SearchGroup/";
                Assert.True(run.RunLines(out pending, "click " + search + "SortGroup/SortButton", "wait 30", "click " + search + "SortGroup/SortPanel/Player", "wait 30",
                    "click DiplomacyManagementUILayer/DiplomacyManagementUIPrefab/BackGroudButton", "wait 30",
                    "text " + search + "InputField Kai Morrow", "click " + search + "SearchConfrimButton", "wait 60",
                    "show " + search + "DiplomacyItemList/Viewport/Content/DiplomacyItemUIPrefab(Clone)/ItemInfo/NameText Text.text"), pending);
                lock (run.ServerLog)
                {
                    Assert.True(run.RunLines(out pending, "text " + search + "InputField Nova Reyes", "click " + search + "SearchConfrimButton", "wait 720"), pending);
                }
                Assert.True(run.RunLines(out pending, "click " + search + "DiplomacyItemList/Viewport/Content/DiplomacyItemUIPrefab(Clone)/ItemInfo/RelationGroup/Friend", "wait 60"), pending);
                lock (run.ServerLog)
                {
                    Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("PlayerDiplomacyUpdateReq FriendAdd Kai Morrow -> 0")).Count);
                }
            }
        }
    }
}

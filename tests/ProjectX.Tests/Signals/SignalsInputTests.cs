using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Signals
{
    /// <summary>
    /// README's signals and missions runs: UnityHost with --input UnityHost/missions.input
    /// and UnityHost/signals.input, frame by frame, each on a new server.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class SignalsInputTests
    {
        [Fact]
        public void TheMissionsInputStartsTheFactionActivityFromTheActionPlanThenShowsTheCreditAndSignsAContract()
        {
            // README's run: UnityHost with --input UnityHost/missions.input (login.input's lines;
            // Station Orientation taken and confirmed at the next login, the Explore tab's
            // activities, Space Signals' Go refused, Faction Contracts' Go; the Faction tab,
            // the weekly reward box's Get refused, the ECD detail, its contract signed).
            using (var run = new StationInputRun("missions.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The Faction tab's tips panel, shown by its button and hidden by its close.
                bool tipsShown = false, tipsClosed = false;
                run.OnFrame += () =>
                {
                    var panel = UnityEngine.GameObject.Find("SceneRoot/UIRoot")?.transform.Find("FactionCreditUILayer/FactionCreditUIPrefab/DetailInfoPanel");
                    tipsClosed |= panel != null && tipsShown && !panel.gameObject.activeSelf;
                    tipsShown |= panel != null && panel.gameObject.activeSelf;
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.True(tipsShown && tipsClosed);
                // The activity whose function is not open is refused by the client; Faction
                // Contracts' Go switched the action plan to its Faction tab.
                Assert.Contains("该活动尚未开始。", tips);
                var actionPlan = (ActionPlanManagerUITask)UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true);
                Assert.Equal(ActionPlanTabType.FactionCredit, actionPlan.m_currTabType);
                // The weekly reward before its five quests: the client's tip, and no request.
                Assert.Contains("尚未达到领取该奖励的条件。", tips);
                Assert.Contains("已签订契约：协作合约。", tips);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("DSPlayerActivityNtf activities ActivityType_FactionQuest, ActivityType_PlayerTrade, ActivityType_SpaceSignal (not open)"));
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("FactionCreditQuestWeeklyRewardReq"));
                    Assert.Contains(run.ServerLog, line => line.Contains("DSFactionInfoNtf credit 11:800"));
                    Assert.Contains(run.ServerLog, line => line.Contains("FactionCreditLevelRewardReq reward 1 faction 11 -> 0, credit 900"));
                }
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(900f, playerCtx.GetLBCharacterFaction().GetCreditByFactionId(11));
                Assert.True(playerCtx.GetCharacterFactionDC().GetFactionCreditLevelRewardInfo(11)[1].m_bRewardGet);
            }
        }

        [Fact]
        public void TheSignalsInputSendsThreeCaptainsOnADelegateSignalThenTakesTheRewardsAndListsTheMissionInTheRecord()
        {
            // README's run: UnityHost with --input UnityHost/signals.input (login.input's lines; four
            // captains hired with recruit permits; the mother ship's delegate panel opens the
            // star map's delegate signal tab, a signal's detail, its strike screen, Confirm with no
            // captain refused, three captains sent, a sent captain's Retire refused; at its end the fleet detail's Confirm takes the
            // rewards; the other signal sent with one captain is recalled from its fleet detail
            // and taken back; the record lists both missions).
            using (var run = new StationInputRun("signals.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The record's filter panel, shown by its button and hidden by it again.
                bool filterShown = false, filterClosed = false;
                run.OnFrame += () =>
                {
                    var filter = UnityEngine.GameObject.Find("SceneRoot/UIRoot")?.transform.Find("DelegateQuestSimpleInfoListLayer/DelegateLogUIPrefab/SortList/SortPanel");
                    filterClosed |= filter != null && filterShown && !filter.gameObject.activeSelf;
                    filterShown |= filter != null && filter.gameObject.activeSelf;
                };
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.True(filterShown && filterClosed);
                // The fleet with no captain is refused by the strike screen: its tip, no request;
                // of the four captains (the list's template row and its copies) three are chosen
                // and the fourth is refused by the fleet's limit of 3.
                Assert.Contains("请为舰队至少选择一名舰长。", tips);
                Assert.Contains("该信号无法再派遣更多舰船。", tips);
                // A captain on the mission is refused at Retire with the client's tip; nothing sent.
                Assert.Contains(EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_HiredCaptainRetireFail_Working), tips);
                // The balance's tip names the reward's currency.
                var bindMoney = EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetCurrencyTypeName(EllaLio.ConfigData.CurrencyType.CurrencyType_BindMoney);
                Assert.Contains(tips, tip => tip.Contains(">" + bindMoney + "</color> x1200"));
                // The strike screen lists the captains by their ships' firepower, the highest first
                // (each hired captain's own): the first three rows are sent, then the other signal's first.
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var firepower = playerCtx.GetLBHiredCaptainManagement().GetCaptainList().ToDictionary(captain => captain.GetInstanceId().ToString(), captain => captain.GetShipDamageCapabilityValue());
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("DSSignalInfoNtf delegate signals 1:29001, 2:29002"));
                    Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("DelegateMissionStartReq")).Count);
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("HiredCaptainRetireReq"));
                    var starts = run.ServerLog.FindAll(line => line.Contains("DelegateMissionStartReq signal") && line.EndsWith(" -> 0, ends in 20 s"));
                    System.Func<string, string> captainsOf = line => line.Split(' ')[line.Split(' ').Length - 7];
                    var sent = captainsOf(starts[0]).Split(',');
                    Assert.Equal(3, sent.Distinct().Count());
                    Assert.All(sent, captain => Assert.True(firepower[captain] >= firepower.Where(other => !sent.Contains(other.Key)).Max(other => other.Value)));
                    Assert.Contains(run.ServerLog, line => line.Contains("DelegateMissionStateNtf signal") && line.Contains("-> Complete, rewards StoreItemType_Currency"));
                    Assert.Contains(run.ServerLog, line => line.Contains("DelegateMissionBalanceReq signal") && line.EndsWith("-> 0"));
                    // The recall: the second fleet, one captain, recalled while it works and taken back.
                    var second = starts[1];
                    Assert.Equal(firepower.Values.Max(), firepower[captainsOf(second)]);
                    var signalId = second.Substring(second.IndexOf("signal ") + 7).Split(' ')[0];
                    var recall = run.ServerLog.FindIndex(line => line.EndsWith("DelegateMissionCancelByPlayerReq signal " + signalId + " -> 0"));
                    Assert.True(recall > run.ServerLog.IndexOf(second));
                    Assert.True(run.ServerLog.FindIndex(line => line.EndsWith("DelegateMissionBalanceReq signal " + signalId + " -> 0")) > recall);
                }
                Assert.Contains(EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_DelegateMissionCancelByPlayerSuceess), tips);
                // The signals sent leave the list; the missions end, the completed and the
                // recalled one, and join the record.
                Assert.Empty(playerCtx.GetLBSignal().GetDelegateSignalList());
                Assert.Empty(playerCtx.GetLBDelegateMission().GetMissionList());
                var records = playerCtx.GetLBDelegateMission().GetHistoryDelegateMissionList();
                Assert.Equal(2, records.Count);
                Assert.Contains(records, record => record.m_state == DelegateMissionState.Complete);
                Assert.Contains(records, record => record.m_state == DelegateMissionState.CancelByPlayer);
                Assert.NotEqual(records[0].m_sourceSignal.m_configId, records[1].m_sourceSignal.m_configId);
                Assert.NotNull(UIManager.Instance.FindUITaskWithName("DelegateQuestSimpleInfoListUITask", true));
                // The filter panel shown, then the record paused (as a mission's detail pauses it)
                // and resumed: its filter button shows the panel again (the resume hid it, and its
                // flag stayed shown, so the button hid it instead).
                var file = System.IO.Path.GetTempFileName();
                System.IO.File.WriteAllLines(file, new[]
                {
                    "click DelegateQuestSimpleInfoListLayer/DelegateLogUIPrefab/SortList/SortListButton",
                    "show DelegateQuestSimpleInfoListLayer/DelegateLogUIPrefab/SortList/SortPanel",
                });
                var again = UnityHost.InputScript.Load(file);
                Assert.True(run.RunFramesUntil(() => { again.Step(); return again.Done; }), again.Pending);
                var recordTask = run.FindTask<DelegateQuestSimpleInfoListUITask>("DelegateQuestSimpleInfoListUITask");
                recordTask.Pause();
                UIManager.Instance.StartUITask(recordTask.CurrentIntent);
                System.IO.File.WriteAllLines(file, new[]
                {
                    "wait 60",
                    "click DelegateQuestSimpleInfoListLayer/DelegateLogUIPrefab/SortList/SortListButton",
                    "show DelegateQuestSimpleInfoListLayer/DelegateLogUIPrefab/SortList/SortPanel",
                });
                again = UnityHost.InputScript.Load(file);
                System.IO.File.Delete(file);
                Assert.True(run.RunFramesUntil(() => { again.Step(); return again.Done; }), again.Pending);
            }
        }
    }
}

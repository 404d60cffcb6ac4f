using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Quests
{
    /// <summary>
    /// The quest list's jobs through the screens' own net tasks and helpers, against the stand-in
    /// server: a new character is offered the config's quests, takes one from the list
    /// (QuestUtilHelper.SendQuestAcceptNetReq, as the list's Contact button does), a quest whose
    /// goal the server counts completes when the station confirms it
    /// (QuestUtilHelper.ConfirmProcessingWaitConfirmQuests) and its rewards enter the stores, and
    /// the NPC an item goal names offers its hand-in in his greeting, whose items are handed in
    /// (QuestCommitItemDialogNetTask) only when the store holds them; the orientation's confirm
    /// begins chapter 1, whose goal quest counts the chapter's story quests; with chapter 1 done
    /// the station's user guide group is offered until its save point ends and the server keeps it.
    /// </summary>
    [Collection("GameManager")]
    public class QuestTests : IDisposable
    {
        private const int SupplyRun = 28001;     // hand two Repair Parts (400101) in to Roka
        private const int Orientation = 28002;   // reach level 1: three Repair Parts, 300 bind money
        private const int RepairParts = 400101;
        private const int ChapterOne = 28010;    // its goals: the orientation and the supply run completed
        private const int Roka = 22002;          // the Supply Run's items are handed in to him
        private const int GuideGroup = 28001;    // Station_Activity after chapter 1: steps 28001, 28002
        private const int GuideSavePoint = 28002;
        private const int OldOutpost = 28001;    // branch story: its quest 28021
        private const int LostConvoy = 28002;    // branch story shown from level 10
        private const int PatrolOrders = 28030;  // auto-accepted, pushed by the Supply Run
        private const int MaidenVoyage = 500101; // no goals: three Repair Parts, 500 bind money
        private const int SignalQuest = 29001;   // a free signal quest (the manual scan's first)

        private readonly GuildServerWorld m_world;
        private readonly ProjectXPlayerContext m_ctx;

        public QuestTests()
        {
            // A new character logged in and in its station, as the login screens' net tasks leave it.
            m_world = new GuildServerWorld("questor", "Vera Quill");
            m_ctx = m_world.Ctx;
        }

        public void Dispose()
        {
            m_world.Dispose();
        }

        [Fact]
        public void TheListOffersTheQuestsAndTakesOne()
        {
            var lbQuest = m_ctx.GetLBQuest();
            var offered = lbQuest.GetQuestWaitForAcceptList().ConvertAll(q => q.m_questId);
            Assert.Contains(SupplyRun, offered);
            Assert.Contains(Orientation, offered);

            Assert.Equal(0, Accept(SupplyRun));
            var quest = lbQuest.GetFirstProcessingQuestByConfigId(SupplyRun);
            Assert.NotNull(quest);
            Assert.False(quest.IsCompleteWaitConfirm());
            Assert.False(lbQuest.IsQuestInWaitForAcceptList(SupplyRun));
            // Taken once: the server refuses it again, and a quest it never offered.
            Assert.Equal(ErrorCode.ErrCodeQuestAcceptSameIdInProcessError, AcceptById(SupplyRun));
            Assert.Equal(ErrorCode.ErrCodeQuestUnAcceptAbleError, AcceptById(28999));
        }

        [Fact]
        public void ACountedGoalCompletesAndItsRewardsEnterTheStores()
        {
            var lbQuest = m_ctx.GetLBQuest();
            var moneyBefore = m_ctx.GetLBCharacter().GetBindMoney();
            Assert.Equal(0, Accept(Orientation));
            Assert.Equal(0, Accept(MaidenVoyage));
            var quest = lbQuest.GetFirstProcessingQuestByConfigId(Orientation);
            var voyage = lbQuest.GetFirstProcessingQuestByConfigId(MaidenVoyage);
            m_world.Tick(() => quest.IsCompleteWaitConfirm() && voyage.IsCompleteWaitConfirm());

            // The station's prepare confirms the quests whose goals are met; each gives its three
            // Repair Parts (the item reward's type, id and count).
            var confirmed = new List<int>();
            m_ctx.EventOnQuestCompleteConfirmAck += (result, questId, rewards, noNotice) => confirmed.Add(result);
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => confirmed.Count == 2 && m_ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, RepairParts) == 6);
            Assert.Equal(new[] { 0, 0 }, confirmed);
            Assert.Null(lbQuest.GetProcessingQuestByInstanceId(quest.GetInstanceId()));
            Assert.Equal(6, m_ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, RepairParts));
            Assert.Equal(moneyBefore + 800, m_ctx.GetLBCharacter().GetBindMoney());
        }

        [Fact]
        public void RokaOffersTheHandInAndTakesTheItemsOnlyWhenTheStoreHoldsThem()
        {
            Assert.Equal(0, Accept(SupplyRun));
            var supply = m_ctx.GetLBQuest().GetFirstProcessingQuestByConfigId(SupplyRun);
            // Nothing in the store yet: Roka's greeting offers the hand-in as not enough (its
            // dialog then offers no hand-in), the server refuses one, and an unmet quest can not
            // be confirmed.
            Assert.Equal(0, HandInOption(supply.GetInstanceId()).P3);
            Assert.Equal(ErrorCode.ErrCodeQuestCommitItemError, HandIn(supply.GetInstanceId()));
            var confirm = new QuestCompleteComfirmReqTask(supply.GetInstanceId());
            m_world.Run(confirm);
            Assert.False(supply.IsCompleteWaitConfirm());

            // The orientation's reward brings three Repair Parts; two are handed in, and the met
            // goal is offered no more.
            Assert.Equal(0, Accept(Orientation));
            m_world.Tick(() => m_ctx.GetLBQuest().GetFirstProcessingQuestByConfigId(Orientation).IsCompleteWaitConfirm());
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => m_ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, RepairParts) == 3);
            Assert.Equal(1, HandInOption(supply.GetInstanceId()).P3);
            Assert.Equal(0, HandIn(supply.GetInstanceId()));
            m_world.Tick(() => supply.IsCompleteWaitConfirm());
            Assert.Equal(1, m_ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, RepairParts));
            Assert.Null(HandInOption(supply.GetInstanceId()));
        }

        [Fact]
        public void TheOrientationBeginsChapterOneWhoseGoalCountsItsStoryQuests()
        {
            var lbQuest = m_ctx.GetLBQuest();
            int? cutscene = null;
            m_ctx.EventOnChapterQuestCutsceneStartNtf += questId => cutscene = questId;
            Assert.Equal(0, Accept(Orientation));
            m_world.Tick(() => lbQuest.GetFirstProcessingQuestByConfigId(Orientation).IsCompleteWaitConfirm());
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => cutscene != null);
            Assert.Equal(ChapterOne, cutscene);
            Assert.Null(lbQuest.GetCurrChapterGoalQuest());

            // The chapter's CG and title end (BGWatchingUITask): the chapter's goal quest is
            // taken, its first story quest already completed.
            m_ctx.SendChapterQuestCutsceneEndReq();
            m_world.Tick(() => lbQuest.GetCurrChapterGoalQuest() != null);
            var chapter = lbQuest.GetCurrChapterGoalQuest();
            Assert.Equal(ChapterOne, chapter.GetQuestId());
            Assert.Equal(new[] { 1, 0 }, chapter.GetCompleteCondParamList());
            Assert.True(lbQuest.IsQuestCompleted(Orientation));

            // The Supply Run handed in and confirmed: the chapter's goals are met, and the story
            // tab's reward confirms it.
            Assert.Equal(0, Accept(SupplyRun));
            var supply = lbQuest.GetFirstProcessingQuestByConfigId(SupplyRun);
            Assert.Equal(0, HandIn(supply.GetInstanceId()));
            m_world.Tick(() => supply.IsCompleteWaitConfirm());
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => chapter.IsCompleteWaitConfirm());
            var moneyBefore = m_ctx.GetLBCharacter().GetBindMoney();
            m_world.Run(new QuestCompleteComfirmReqTask(chapter.GetInstanceId()));
            Assert.Null(lbQuest.GetCurrChapterGoalQuest());
            Assert.Equal(moneyBefore + 500, m_ctx.GetLBCharacter().GetBindMoney());
        }

        /// <summary>
        /// An offered quest's faction credit reward keeps its faction (P2) in the shown rewards, so
        /// its credit and the faction's name are those of that faction.
        /// </summary>
        [Fact]
        public void AnOfferedQuestsFactionCreditRewardKeepsItsFaction()
        {
            var quest = ProtoBuf.Serializer.DeepClone(ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(SupplyRun));
            quest.RewardList = new List<QuestRewardInfo> { new QuestRewardInfo { RewardType = QuestRewardType.QuestRewardType_FactionCredit, P1 = 120, P2 = 2 } };
            QuestUIHelper.GetQuestRewardInfoByQuestConf(quest, out var shown, out _, 0);
            var credit = Assert.Single(shown);
            Assert.Equal(120, credit.P1);
            Assert.Equal(2, credit.P2);
        }

        /// <summary>
        /// QuestBackgroundUITask's offer: Patrol Orders, which the Supply Run pushes, is not
        /// offered to a new character; the Supply Run's confirm puts it in the wait list, where it
        /// is the auto-accept quest the background task's accept dialog takes.
        /// </summary>
        [Fact]
        public void TheSupplyRunsConfirmOffersPatrolOrdersWhichTheBackgroundDialogTakes()
        {
            var lbQuest = m_ctx.GetLBQuest();
            Assert.False(lbQuest.IsQuestInWaitForAcceptList(PatrolOrders));
            Assert.Null(lbQuest.GetFirstWaitingAutoAcceptQuest());
            CompleteChapterOne();
            var offer = lbQuest.GetFirstWaitingAutoAcceptQuest();
            Assert.Equal(PatrolOrders, offer.m_questId);
            Assert.Equal(0, Send(new UnAcceptedQuestUIInfo(offer)));
            Assert.NotNull(lbQuest.GetFirstProcessingQuestByConfigId(PatrolOrders));
            Assert.Null(lbQuest.GetFirstWaitingAutoAcceptQuest());
        }

        [Fact]
        public void AfterChapterOneTheStationGuideIsOfferedUntilTheServerKeepsItsGroup()
        {
            var enterStation = UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStation;
            Assert.False(UserGuideUITask.IsAnyUserGuideStepCanStart(null, enterStation));
            CompleteChapterOne();
            Assert.True(UserGuideUITask.IsAnyUserGuideStepCanStart(null, enterStation));

            // The group's save point ends (the step end's and the skip's save): the step is sent
            // and the group kept by the server. The station then offers the next guide, the
            // wormhole guide, whose steps wait for this group.
            int? kept = null;
            m_ctx.EventOnUserGuideSaveGroup4CompletedAck += groupId => kept = groupId;
            UserGuideUITask.SkipStep(GuideSavePoint);
            m_world.Tick(() => kept != null);
            Assert.Equal(GuideGroup, kept);
            Assert.True(m_ctx.GetLBUserGuide().IsStepGroupAlreadyCompleted(GuideGroup));
            Assert.True(UserGuideUITask.IsAnyUserGuideStepCanStart(null, enterStation));
        }

        [Fact]
        public void AGuideStepWithTheMaskAndNoAreaEffectShowsTheMaskWhoseTapTurnsThePage()
        {
            // The guide's screen (UserGuideUIPrefab, UserGuideUIController) on a step of two pages
            // that asks for the mask around its area and no effect there.
            var prefab = EllaLio.ZendaNex.Runtime.Resource.ResourceManager.Instance.LoadAssetSync<UnityEngine.GameObject>("Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/UserGuideUIPrefab.prefab");
            var ctrl = (UserGuideUIController)EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerBase.AddControllerToGameObject(UnityEngine.Object.Instantiate(prefab), "./",
                new EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.UserGuideUIController"), "UserGuideUIController");
            ctrl.BindFields();
            var step = new EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo { isShowMaskPanel = true };
            step.SetOperationAreaInfo(UnityEngine.Vector2.zero, new UnityEngine.Vector2(200, 100));
            var pageTurns = 0;
            ctrl.EventOnNextPageClicked += () => pageTurns++;
            ctrl.UpdateView(step, 0, false, new Dictionary<string, UnityEngine.Object>());

            var left = ctrl.transform.Find("MaskPanelRoot/MaskPanelLeft");
            Assert.True(left.gameObject.activeInHierarchy);
            left.GetComponent<UnityEngine.UI.Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            Assert.Equal(1, pageTurns);
        }

        [Fact]
        public void ABranchStoryOpensItsFirstQuestOnlyWhenItIsVisible()
        {
            var lbBranch = m_ctx.GetLBBranchStory();
            int errCode;
            Assert.False(m_ctx.GetLBQuest().IsQuestInWaitForAcceptList(28021));
            Assert.Null(lbBranch.GetBranchStoryCurrentQuestId(OldOutpost, out errCode));

            // Its Open button's net task: the story's first quest is taken.
            var open = new BranchStoryStartReqNetTask(OldOutpost);
            m_world.Run(open);
            Assert.Equal(0, open.Result);
            Assert.Equal(28021, lbBranch.GetBranchStoryCurrentQuestId(OldOutpost, out errCode));

            // The Lost Convoy asks for level 10: the client refuses its Open.
            ConfigDataBranchStoryQuestListInfo story;
            Assert.False(lbBranch.CheckBranchStoryQuestListStartable(LostConvoy, out story, out errCode));
            Assert.Equal((int)ErrorCodes.BranchQuestNotVisible, errCode);
        }

        [Fact]
        public void ABranchStoryOpenedRightAfterAnotherQuestIsTakenStopsOnItsOwnQuest()
        {
            // The Supply Run's accept goes out first, so its ack reaches the story's net task first.
            int? supply = null;
            QuestUtilHelper.SendQuestAcceptNetReq(new UnAcceptedQuestUIInfo(m_ctx.GetLBQuest().GetQuestWaitForAcceptList().Find(q => q.m_questId == SupplyRun)), (int res, int instanceId) => supply = res);
            var open = new BranchStoryStartReqNetTask(OldOutpost);
            int errCode;
            int? current = null;
            open.EventOnStop += task => current = m_ctx.GetLBBranchStory().GetBranchStoryCurrentQuestId(OldOutpost, out errCode);
            m_world.Run(open);
            Assert.Equal(0, open.Result);
            Assert.Equal(28021, current);
            Assert.Equal(0, supply);
        }

        /// <summary>
        /// The daily burst reward: a free signal quest's experience gains the burst percentage
        /// while today's free quest completions are below the daily burst count (ConfigableConst
        /// 104, 1 here; the shipped 0 gives none).
        /// </summary>
        [Fact]
        public void AFreeSignalQuestGetsTheBurstRewardBelowTheDailyBurstCount()
        {
            int countId = (int)ConfigableConstId.ConfigableConstId_DailyFreeQuestBurstRewardCompleteCount;
            ((ClientConfigDataLoader)ConfigDataHelper.ConfigDataLoader).GetAllConfigDataConfigableConst()[countId] = new ConfigDataConfigableConst { ID = countId, Value = 1 };
            var lbQuest = m_ctx.GetLBQuest();
            var signalQuest = lbQuest.GetQuestConfigData(SignalQuest);
            Assert.Equal(0, lbQuest.GetDailyFreeQuestCompleteCount());
            Assert.True(lbQuest.CheckDailyFreeQuestBurstReward(signalQuest));
            // 100 experience and the burst's 50 %.
            Assert.Equal(150u, lbQuest.GetRealAddExp(signalQuest, 100, 0f, 0f));
        }

        // Chapter 1 as the story plays it: the orientation confirmed, its cutscene ended, the
        // Supply Run handed in and confirmed, the chapter's reward confirmed.
        private void CompleteChapterOne()
        {
            var lbQuest = m_ctx.GetLBQuest();
            int? cutscene = null;
            m_ctx.EventOnChapterQuestCutsceneStartNtf += questId => cutscene = questId;
            Accept(Orientation);
            m_world.Tick(() => lbQuest.GetFirstProcessingQuestByConfigId(Orientation).IsCompleteWaitConfirm());
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => cutscene != null);
            m_ctx.SendChapterQuestCutsceneEndReq();
            m_world.Tick(() => lbQuest.GetCurrChapterGoalQuest() != null);
            var chapter = lbQuest.GetCurrChapterGoalQuest();
            Accept(SupplyRun);
            var supply = lbQuest.GetFirstProcessingQuestByConfigId(SupplyRun);
            HandIn(supply.GetInstanceId());
            m_world.Tick(() => supply.IsCompleteWaitConfirm());
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests();
            m_world.Tick(() => chapter.IsCompleteWaitConfirm());
            m_world.Run(new QuestCompleteComfirmReqTask(chapter.GetInstanceId()));
            Assert.True(lbQuest.IsQuestCompleted(ChapterOne));
        }

        // Roka's greeting (the station NPC list's net task): its hand-in option for the quest.
        private NpcDialogOptInfo HandInOption(int questInstanceId)
        {
            var greet = new InStationNpcDialogStartReqNetTask(Roka);
            m_world.Run(greet);
            Assert.Equal(0, greet.StartNpcDialogReqResult);
            return greet.DialogInfo.OptList.Find(opt => opt.OptType == NpcDialogOptType.QuestCondCommitItem && opt.P1 == questInstanceId);
        }

        private int Accept(int questId)
        {
            var offer = m_ctx.GetLBQuest().GetQuestWaitForAcceptList().Find(q => q.m_questId == questId);
            return offer != null ? Send(new UnAcceptedQuestUIInfo(offer)) : Send(new UnAcceptedQuestUIInfo(questId, m_ctx.GetLBQuest().GetQuestConfigData(questId), 1));
        }

        private int AcceptById(int questId)
        {
            var task = new QuestAcceptReqNetTask(questId, 0, 0, 1);
            m_world.Run(task);
            return task.AcceptQuestResult;
        }

        // The list's accept (QuestUtilHelper.SendQuestAcceptNetReq), its result.
        private int Send(UnAcceptedQuestUIInfo info)
        {
            int? result = null;
            QuestUtilHelper.SendQuestAcceptNetReq(info, (int res, int instanceId) => result = res);
            m_world.Tick(() => result != null);
            return result.Value;
        }

        private int HandIn(int questInstanceId)
        {
            var task = new QuestCommitItemDialogNetTask(questInstanceId, 0);
            m_world.Run(task);
            return task.ItemCommitResult;
        }
    }
}

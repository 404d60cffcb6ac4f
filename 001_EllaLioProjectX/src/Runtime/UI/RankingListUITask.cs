/*
 * Drives a ranking-list screen with three overview modes (personal, alliance, guild) that show
 * first-place entries, and three detail modes that each show up to 100 entries of one ranking
 * type. Each mode change follows the same order. A network request is checked and sent, then the
 * target mode is written into the current intent and the update pipeline reruns. The pipeline
 * copies the ranking client's data into fields in UpdateDataCache, gathers icon and logo paths in
 * CollectAllDynamicResForLoad, and hands both to the controller in UpdateView, which then animates
 * the panels. Controller events are hooked when the controllers are created and unhooked on stop.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI {
    /// <summary>
    /// One instance keeps its fields across mode switches, so first-place entries cached by an
    /// earlier mode stay in their fields until that mode's cache step runs again.
    /// </summary>
    public class RankingListUITask : UITaskBase {
        /// <summary>
        /// Mode names registered with the base task and matched in every dispatch switch; the three
        /// Total modes show first-place summaries and the three Single modes show one full ranking
        /// list.
        /// </summary>
        public const string TaskModePersonTotalRankingList = "PersonTotalRankingList";
        public const string TaskModePersonSingleRankingList = "PersonSingleRankingList";
        public const string TaskModeAllianceTotalRankingList = "AllianceTotalRankingList";
        public const string TaskModeAllianceSingleRankingList = "AllianceSingleRankingList";
        public const string TaskModeGuildTotalRankingList = "GuildTotalRankingList";
        public const string TaskModeGuildSingleRankingList = "GuildSingleRankingList";

        /// <summary>
        /// Intent parameter keys shared by writers and readers: the ranking type is read back as a
        /// struct parameter and the background manager as a class parameter.
        /// </summary>
        public const string IntentParamKeyRankingListType = "RankingListType";
        public const string IntentParamKeyBackgroundManager = "BackgroundManager";


        /// <summary>
        /// Max stands for "no ranking type chosen", the same value StartRankingListUITask uses as
        /// its default; it is overwritten only by the single-list cache step.
        /// </summary>
        private RankingListType m_selectRankingListType = RankingListType.Max;

        // 当前主ui控制类实例
        private RankingListUIController m_mainCtrl;

        // 排行榜第一个玩家数据
        private RankingTargetInfo m_firstPlayerForKillRecordCountType;
        private RankingTargetInfo m_firstPlayerForKillRecordBindMoneyValueType;
        private RankingTargetInfo m_firstPlayerForContinueKillCountType;
        /// <summary>
        /// Each of these may be null when the client has no first entry for that type; null entries
        /// add no resources in CollectedDynamicResForLode_RankingTarget.
        /// </summary>
        private RankingTargetInfo m_firstPlayerForCharacterGradeType;

        // 排行榜第一个军团数据
        private RankingTargetInfo m_firstGuildForGuildEvaluateScoreType;

        // 排行榜第一个联盟数据
        private RankingTargetInfo m_firstAllianceForAllianceEvaluateScoreType;

        /// <summary>
        /// Time of the last accepted total-list request, kept separately per kind for a one-second
        /// throttle; MinValue lets the very first request through, since MinValue plus one second
        /// is always in the past.
        /// </summary>
        private DateTime m_lastPersonalTotalRankingListInfoReqTime = DateTime.MinValue;
        private DateTime m_lastGuildTotalRankingListInfoReqTime = DateTime.MinValue;
        private DateTime m_lastAllianceTotalRankingListInfoReqTime = DateTime.MinValue;
        /// <summary>
        /// Minimum number of seconds between two total-list requests of the same kind, passed to
        /// DateTime.AddSeconds.
        /// </summary>
        private const float TotalRankingListInfoReqIntervalMin = 1f;

        /// <summary>
        /// Read from the intent in UpdateDataCache and passed on when opening the player's own
        /// character info; null when the intent did not carry one.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;
        // 单个类型的排行榜信息
        RankingListInfo m_rankingListInfoForCurrType;

        /// <summary>
        /// One layer and one controller, exposed to the base task through LayerDescArray and
        /// UICtrlDescArray at the end of the class.
        /// </summary>
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Builds the single UI layer from its prefab path and one controller attached at the root
        /// of that layer; the controller is found through an assembly and type name string, so
        /// renaming RankingListUIController means updating that string too.
        /// </summary>
        public RankingListUITask(string name)
            : base(name) {
            m_layerDescArray = new LayerDesc[1] {
                new LayerDesc() { m_layerName = "RankingListUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/RankingList/RankingListUIPrefab.prefab", m_isUILayer = true }
            };

            m_uiCtrlDescArray = new UIControllerDesc[1] {
                new UIControllerDesc() {m_attachLayerName = "RankingListUILayer", m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RankingListUIController"), m_ctrlName = "RankingListUIController"},
            };
        }

        /// <summary>
        /// Opens the screen from another task, keeping returnToIntent so OnCloseButtonClick can go
        /// back to it. The ranking type and the background manager are written into the intent only
        /// when a type other than Max is given, so opening a Total mode leaves both parameters
        /// unset. onPreparedEnd receives the prepare result.
        /// </summary>
        public static void StartRankingListUITask(UIIntent returnToIntent, string mode, RankingListType rankingListType = RankingListType.Max,
            Action<bool> onPreparedEnd = null, IUIBackgroundManager backgroundManager = null) {
            UIIntentReturnable rankingListUIIntent = new UIIntentReturnable(returnToIntent,
                TaskName, mode);
            if (rankingListType != RankingListType.Max) {
                rankingListUIIntent.SetParam(IntentParamKeyRankingListType, rankingListType);
                rankingListUIIntent.SetParam(IntentParamKeyBackgroundManager, backgroundManager);
            }
            UIManager.Instance.StartUITaskWithPrepare(rankingListUIIntent, onPreparedEnd);
        }

        /// <summary>
        /// Registers the six mode strings with the base task before the manager starts it.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(TaskModePersonTotalRankingList,
                TaskModePersonSingleRankingList, TaskModeAllianceTotalRankingList, TaskModeAllianceSingleRankingList,
                TaskModeGuildTotalRankingList, TaskModeGuildSingleRankingList);
        }

        /// <summary>
        /// Only fires the network request that matches the target mode and forwards onPrepareEnd,
        /// which receives true only after a successful response. The Single modes need the ranking
        /// type already stored in the intent, which StartRankingListUITask or
        /// OnEnterSingleRankingListButtonClick put there.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd) {
            switch (intent.TargetMode) {
                case TaskModePersonTotalRankingList:
                    StartPersonalTotalRankingInfoReq(onPrepareEnd);
                    break;
                case TaskModeAllianceTotalRankingList:
                    StartAllianceTotalRankingInfoReq(onPrepareEnd);
                    break;
                case TaskModeGuildTotalRankingList:
                    StartGuildTotalRankingInfoReq(onPrepareEnd);
                    break;
                case TaskModePersonSingleRankingList:
                case TaskModeAllianceSingleRankingList:
                case TaskModeGuildSingleRankingList:
                {
                    // The cast assumes a returnable intent, since only that type carries
                    // parameters here; an intent of any other type would throw
                    // InvalidCastException.
                    RankingListType type = ((UIIntentReturnable)intent).GetStructParam<RankingListType>(IntentParamKeyRankingListType);
                    StartSingleRankingInfoReq(type, onPrepareEnd);
                }
                break;
            }
        }

        /// <summary>
        /// Turns on the blur of the 3D scene before the base start runs; OnStop turns it off again.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            SceneManager.Instance.Enable3DLayerBlur(true);
            if (base.OnStart(intent, onPipelineEnd)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-enables the blur and pushes the layer back only when its state is not InStack, so a
        /// layer that is still in the stack is not pushed a second time.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            SceneManager.Instance.Enable3DLayerBlur(true);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unhooks the controller events that InitAllUIControllers hooked, so a later start hooks
        /// them again without doubling any handler.
        /// </summary>
        protected override void OnStop() {
            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
            UnRegUIEvent();
        }

        /// <summary>
        /// After the base creates the controllers, the first one becomes the main controller and
        /// its events are hooked; if no controller array exists, nothing is hooked and m_mainCtrl
        /// stays null.
        /// </summary>
        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();

            if (m_uiCtrlArray != null) {
                m_mainCtrl = m_uiCtrlArray[0] as RankingListUIController;

                RegUIEvent();
            }

        }

        /// <summary>
        /// Returning true requests the data cache step on every pipeline run, including in-task
        /// mode switches.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            return true;
        }

        /// <summary>
        /// Likewise requests the dynamic resource step on every run, so icons for a newly selected
        /// list are collected each time.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes() {
            return true;
        }

        /// <summary>
        /// Copies data for the current mode only from the ranking client into fields. The
        /// background manager is re-read on every run whenever the intent is returnable.
        /// </summary>
        protected override void UpdateDataCache() {
            UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
            switch (m_currMode) {
                case TaskModePersonTotalRankingList:
                    UpdateDataCache_PersonTotalRankingList(intent);
                    break;
                case TaskModeAllianceTotalRankingList:
                    UpdateDataCache_AllianceTotalRankingList(intent);
                    break;
                case TaskModeGuildTotalRankingList:
                    UpdateDataCache_GuildTotalRankingList(intent);
                    break;
                case TaskModePersonSingleRankingList:
                case TaskModeAllianceSingleRankingList:
                case TaskModeGuildSingleRankingList:
                    UpdateDataCache_SingleRankingList(intent);
                    break;
            }

            if(intent!=null)
                m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(IntentParamKeyBackgroundManager);
        }

        /// <summary>
        /// Reads the first-place entries of four personal ranking types; the character grade field
        /// is filled from CharacterEvaluateScore.
        /// </summary>
        protected void UpdateDataCache_PersonTotalRankingList(UIIntentReturnable intent) {
            m_firstPlayerForKillRecordCountType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.KillRecordCount);
            m_firstPlayerForKillRecordBindMoneyValueType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.KillRecordBindMoneyValue);
            m_firstPlayerForContinueKillCountType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.ContinueKillCount);
            m_firstPlayerForCharacterGradeType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.CharacterEvaluateScore);
        }

        /// <summary>
        /// Reads the ranking type back from the intent, then the whole cached list for that type;
        /// the list may be null, which each resource collector checks before iterating.
        /// </summary>
        protected void UpdateDataCache_SingleRankingList(UIIntentReturnable intent) {
            m_selectRankingListType = intent.GetStructParam<RankingListType>(IntentParamKeyRankingListType);
            m_rankingListInfoForCurrType = LbRankingListClient.GetRankingListInfoByType(m_selectRankingListType);
        }

        protected void UpdateDataCache_AllianceTotalRankingList(UIIntentReturnable intent) {
            // The first alliance is fetched through the same first-entry lookup used for players,
            // keyed by AllianceEvaluateScore.
            m_firstAllianceForAllianceEvaluateScoreType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.AllianceEvaluateScore);
        }

        protected void UpdateDataCache_GuildTotalRankingList(UIIntentReturnable intent) {
            // The first guild comes from the same lookup, keyed by GuildEvaluateScore.
            m_firstGuildForGuildEvaluateScoreType = LbRankingListClient.GetFirstPlayerRankingInfoByType(RankingListType.GuildEvaluateScore);
        }

        /// <summary>
        /// Builds the list of icon and logo paths for the current mode from the fields
        /// UpdateDataCache set; a mode outside the switch yields an empty list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad() {
            var resList = new List<string>();

            switch (m_currMode) {
                case TaskModePersonTotalRankingList:
                    CollectAllDynamicResForLoad_PersonTotalRankingList(resList);
                    break;
                case TaskModePersonSingleRankingList:
                    CollectAllDynamicResForLoad_PersonSingleRankingList(resList);
                    break;
                case TaskModeAllianceTotalRankingList:
                    CollectAllDynamicResForLoad_AllianceTotalRankingList(resList);
                    break;
                case TaskModeAllianceSingleRankingList:
                    CollectAllDynamicResForLoad_AllianceSingleRankingList(resList);
                    break;
                case TaskModeGuildTotalRankingList:
                    CollectAllDynamicResForLoad_GuildTotalRankingList(resList);
                    break;
                case TaskModeGuildSingleRankingList:
                    CollectAllDynamicResForLoad_GuildSingleRankingList(resList);
                    break;
            }

            return resList;
        }

        /// <summary>
        /// Passes each ranking type together with its entry so the helper knows which target class
        /// to cast m_target to.
        /// </summary>
        protected void CollectAllDynamicResForLoad_PersonTotalRankingList(List<string> resList) {
            CollectedDynamicResForLode_RankingTarget(RankingListType.KillRecordCount, m_firstPlayerForKillRecordCountType, resList);
            CollectedDynamicResForLode_RankingTarget(RankingListType.KillRecordBindMoneyValue, m_firstPlayerForKillRecordBindMoneyValueType, resList);
            CollectedDynamicResForLode_RankingTarget(RankingListType.ContinueKillCount, m_firstPlayerForContinueKillCountType, resList);
            CollectedDynamicResForLode_RankingTarget(RankingListType.CharacterEvaluateScore, m_firstPlayerForCharacterGradeType, resList);
        }

        /// <summary>
        /// Adds the resources a single ranking entry needs and skips null entries. The type chooses
        /// the cast: the four personal types use player info and add the square avatar icon and the
        /// profession icon, while guild and alliance types add logo resources; any other type adds
        /// nothing. Example: two players in a 100-entry list with the same avatar add that icon
        /// path only once, because of the Contains check.
        /// </summary>
        private void CollectedDynamicResForLode_RankingTarget(RankingListType type, RankingTargetInfo target, List<string> resList) {
            string resPath;
            if (target != null) {
                switch (type) {
                    case RankingListType.KillRecordCount:
                    case RankingListType.KillRecordBindMoneyValue:
                    case RankingListType.ContinueKillCount:
                    case RankingListType.CharacterEvaluateScore: {
                        resPath = CharacterUIHelper.GetSquareIconFromAvatarId(((RankingPlayerBasicInfo)target.m_target).m_avatarId);
                        if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath)) {
                            resList.Add(resPath);
                        }

                        resPath = NpcUIHelper.GetNpcProfessionIconResPath(((RankingPlayerBasicInfo)target.m_target).m_profession);
                        if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath)) {
                            resList.Add(resPath);
                        }
                    }
                        break;
                    case RankingListType.GuildEvaluateScore: {
                        // The logo helper is handed the list to append to directly, without the
                        // empty and duplicate checks applied to player icons above.
                        GuildUIHelper.GetLogoResByLogoInfo(((RankingGuildBasicInfo)target.m_target).m_logoInfo, resList);
                    }
                        break;
                    case RankingListType.AllianceEvaluateScore: {
                        GuildUIHelper.GetLogoResByLogoInfo(((RankingAllianceBasicInfo)target.m_target).m_logoInfo, resList);
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the local player's own avatar and profession icons, then the resources of every
        /// cached entry in the selected list, using the list's own m_type to choose the casting
        /// path.
        /// </summary>
        protected void CollectAllDynamicResForLoad_PersonSingleRankingList(List<string> resList) {
            // 玩家本人信息
            string resPath = CharacterUIHelper.GetSquareIconFromAvatarId(PlayerCtx.GetLBCharacter().GetAvatarId());
            if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath)) {
                resList.Add(resPath);
            }

            resPath = NpcUIHelper.GetNpcProfessionIconResPath(PlayerCtx.GetLBCharacter().GetProfession());
            if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath)) {
                resList.Add(resPath);
            }

            if (m_rankingListInfoForCurrType != null) {
                foreach (var rankingTargetInfo in m_rankingListInfoForCurrType.m_targetList) {
                    CollectedDynamicResForLode_RankingTarget(m_rankingListInfoForCurrType.m_type, rankingTargetInfo, resList);
                }
            }
        }

        protected void CollectAllDynamicResForLoad_AllianceTotalRankingList(List<string> resList) {
            // 总排行榜中，特殊的军团评价排行榜中的第一个联盟信息
            if (m_firstAllianceForAllianceEvaluateScoreType != null) {
                // The first-place target is cast to alliance info, so this field must only ever
                // hold an AllianceEvaluateScore entry.
                GuildUIHelper.GetLogoResByLogoInfo(((RankingAllianceBasicInfo)m_firstAllianceForAllianceEvaluateScoreType.m_target).m_logoInfo, resList);
            }
        }

        /// <summary>
        /// The player's alliance logo is added only when its basic info is cached; for the alliance
        /// list, StartSingleRankingInfoReq fetches that info before this mode is entered whenever
        /// the player belongs to an alliance.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AllianceSingleRankingList(List<string> resList) {
            // 玩家本人联盟
            var lbGuild = PlayerCtx.GetLBGuild();
            var allianceInfo = lbGuild.GetAllianceBasicInfo();
            if (allianceInfo != null) {
                GuildUIHelper.GetLogoResByLogoInfo(allianceInfo.m_logoInfo, resList);
            }

            // 排行榜所有已经缓存的目标信息
            if (m_rankingListInfoForCurrType != null) {
                foreach (var rankingTargetInfo in m_rankingListInfoForCurrType.m_targetList) {
                    CollectedDynamicResForLode_RankingTarget(m_rankingListInfoForCurrType.m_type, rankingTargetInfo, resList);
                }
            }
        }

        protected void CollectAllDynamicResForLoad_GuildTotalRankingList(List<string> resList) {
            // 总排行榜中，特殊的军团评价排行榜中的第一个军团信息
            if (m_firstGuildForGuildEvaluateScoreType != null) {
                GuildUIHelper.GetLogoResByLogoInfo(((RankingGuildBasicInfo)m_firstGuildForGuildEvaluateScoreType.m_target).m_logoInfo, resList);
            }
        }

        protected void CollectAllDynamicResForLoad_GuildSingleRankingList(List<string> resList) {
            // 玩家本人所在的军团
            if (PlayerCtx.GetLBGuild().GetGuildId() > 0) {
                GuildUIHelper.GetLogoResByLogoInfo(PlayerCtx.GetLBGuild().GetGuildLogo(), resList);
            }

            // 排行榜所有已经缓存的目标信息
            if (m_rankingListInfoForCurrType != null) {
                foreach (var rankingTargetInfo in m_rankingListInfoForCurrType.m_targetList) {
                    CollectedDynamicResForLode_RankingTarget(m_rankingListInfoForCurrType.m_type, rankingTargetInfo, resList);
                }
            }
        }


        /// <summary>
        /// Dispatches to each mode's view; all three Single modes share one view method.
        /// </summary>
        protected override void UpdateView() {
            switch (m_currMode) {
                case TaskModePersonTotalRankingList:
                    UpdateView_PersonTotalRankingList();
                    break;
                case TaskModeAllianceTotalRankingList:
                    UpdateView_AllianceTotalRankingList();
                    break;
                case TaskModeGuildTotalRankingList:
                    UpdateView_GuildTotalRankingList();
                    break;
                case TaskModePersonSingleRankingList:
                case TaskModeAllianceSingleRankingList:
                case TaskModeGuildSingleRankingList:
                    UpdateView_SingleRankingList();
                    break;
            }
        }

        /// <summary>
        /// Hides the back button, which matches OnBackButtonClick doing nothing in Total modes. It
        /// selects the tab with a representative ranking type and passes the four first-place
        /// entries along with the loaded resources.
        /// </summary>
        protected void UpdateView_PersonTotalRankingList() {
            m_mainCtrl.SetBackButtonUIActive(false);
            m_mainCtrl.UpdateRankingListUI(RankingListType.CharacterEvaluateScore);
            m_mainCtrl.m_totalRankingUICtrl.UpdatePersonalTotalRankingListInfo(m_firstPlayerForKillRecordCountType,
                m_firstPlayerForKillRecordBindMoneyValueType, m_firstPlayerForContinueKillCountType, m_firstPlayerForCharacterGradeType, m_dynamicResCacheDict);

            PlayUIProcessForTotalRankingList();
        }

        /// <summary>
        /// isSwitchMainWindowPanelState is true on the first pipeline run or on a resume. In that
        /// case the main window is shown while both panels close at once in parallel, and only
        /// after that does the single-list panel show. On a plain mode switch, the total panel
        /// closes and then the single-list panel shows, one after the other.
        /// </summary>
        protected void UpdateView_SingleRankingList() {
            bool isSwitchMainWindowPanelState = m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
            m_mainCtrl.SetBackButtonUIActive(true);
            m_mainCtrl.UpdateRankingListUI(m_selectRankingListType);
            m_mainCtrl.m_singleRankingUICtrl.UpdateSingleRankingListInfo(m_selectRankingListType, m_rankingListInfoForCurrType, m_dynamicResCacheDict);

            // Arguments are show or close, complete immediately, and allow replaying the same
            // state; the close processes complete immediately so hidden panels do not animate out.
            var mainWindowProcess = CreateMainWindowProcess(true, false, isSwitchMainWindowPanelState);
            var singleRankingUIProcess = CreateSingleRankingUIProcess(true, false, isSwitchMainWindowPanelState);
            var singleRankingUIProcessB = CreateSingleRankingUIProcess(false, true, false);
            var totalRankingUIProcess = CreateTotalRankingUIProcess(false, true, false);

            if (isSwitchMainWindowPanelState) {
                var processListA = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    mainWindowProcess, singleRankingUIProcessB, totalRankingUIProcess);
                var processListB = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    singleRankingUIProcess);
                // The serial parent gets its two parallel groups through AddChild, so group A
                // finishes before group B starts.
                var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
                process.AddChild(processListA, processListB);
                PlayUIProcess(process);
            } else {
                var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, totalRankingUIProcess, singleRankingUIProcess);
                PlayUIProcess(process);
            }
        }

        protected void UpdateView_AllianceTotalRankingList() {
            m_mainCtrl.SetBackButtonUIActive(false);
            m_mainCtrl.UpdateRankingListUI(RankingListType.AllianceEvaluateScore);
            // Same steps as the personal view, but with the alliance tab and only the first
            // alliance entry.
            m_mainCtrl.m_totalRankingUICtrl.UpdateAllianceTotalRankingListInfo(m_firstAllianceForAllianceEvaluateScoreType, m_dynamicResCacheDict);

            PlayUIProcessForTotalRankingList();
        }

        protected void UpdateView_GuildTotalRankingList() {
            m_mainCtrl.SetBackButtonUIActive(false);
            m_mainCtrl.UpdateRankingListUI(RankingListType.GuildEvaluateScore);
            // Same steps as the personal view, but with the guild tab and only the first guild
            // entry.
            m_mainCtrl.m_totalRankingUICtrl.UpdateGuildTotalRankingListInfo(m_firstGuildForGuildEvaluateScoreType, m_dynamicResCacheDict);

            PlayUIProcessForTotalRankingList();
        }

        /// <summary>
        /// Mirror of the single-list sequence with the panels swapped. On the first run or a
        /// resume, the main window shows and both panels close at once, then the total panel shows.
        /// When coming from a Single mode, the single panel closes and then the total panel shows.
        /// </summary>
        private void PlayUIProcessForTotalRankingList() {
            bool isSwitchMainWindowPanelState = m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
            var mainWindowProcess = CreateMainWindowProcess(true, false, isSwitchMainWindowPanelState);
            var totalRankingUi = CreateTotalRankingUIProcess(true, false, isSwitchMainWindowPanelState);
            var singleRankingUIProcess = CreateSingleRankingUIProcess(false, true, false);
            var totalRankingUiB = CreateTotalRankingUIProcess(false, true, false);


            if (isSwitchMainWindowPanelState) {
                var processListA = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    mainWindowProcess, singleRankingUIProcess, totalRankingUiB);
                var processListB = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    totalRankingUi);
                var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
                process.AddChild(processListA, processListB);
                PlayUIProcess(process);
            } else {
                var listProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial,
                    singleRankingUIProcess, totalRankingUi);
                PlayUIProcess(listProcess);
            }


        }

        /// <summary>
        /// Tab handlers do nothing while the base task reports input as disabled; the SetTo methods
        /// below also skip the request when that mode is already active.
        /// </summary>
        public void OnPersonRankingButtonClick() {
            if (!IsUIInputEnable) {
                return;
            }

            SetToPersonalTotalRankMode();
        }

        public void OnAllianceRankingButtonClick() {
            if (!IsUIInputEnable) {
                return;
            }

            SetToAllianceTotalRankMode();
        }

        public void OnGuildRankingButtonClick() {
            if (!IsUIInputEnable) {
                return;
            }

            SetToGuildTotalRankMode();
        }


        /// <summary>
        /// Plays the main window close effect, and only when it finishes does it pause this task
        /// and return to the intent the screen was opened from.
        /// </summary>
        public void OnCloseButtonClick() {
            if (!IsUIInputEnable) {
                return;
            }

            var totalWindow = CreateMainWindowProcess(false, false, true);

            PlayUIProcess(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, totalWindow),
                true, (p, r) => {
                    Pause();
                    UIManager.Instance.ReturnUITask(((UIIntentReturnable)m_currIntent).PrevTaskIntent);
                });
        }

        /// <summary>
        /// From a Single mode this goes back to the matching Total mode; in Total modes it does
        /// nothing.
        /// </summary>
        public void OnBackButtonClick() {
            switch (m_currMode) {
                case TaskModePersonTotalRankingList:
                case TaskModeAllianceTotalRankingList:
                case TaskModeGuildTotalRankingList: {
                } break;

                case TaskModePersonSingleRankingList: {
                    SetToPersonalTotalRankMode();
                } break;

                case TaskModeAllianceSingleRankingList: {
                    SetToAllianceTotalRankMode();
                }break;

                case TaskModeGuildSingleRankingList: {
                    SetToGuildTotalRankMode();
                } break;
            }
        }

        /// <summary>
        /// Requests the chosen list first and changes mode only on success. The type is written
        /// into the intent before SetToUIMode so that UpdateDataCache_SingleRankingList reads the
        /// new type. Guild and alliance types open their own detail modes and every other type
        /// opens the personal one; for example, ContinueKillCount leads to
        /// TaskModePersonSingleRankingList.
        /// </summary>
        private void OnEnterSingleRankingListButtonClick(RankingListType type) {
            if (!IsUIInputEnable) {
                return;
            }
            StartSingleRankingInfoReq(type, (result) => {
                if (result) {
                    ((UIIntentReturnable)m_currIntent).SetParam(IntentParamKeyRankingListType, type);
                    switch (type) {
                        case RankingListType.GuildEvaluateScore:
                            SetToUIMode(TaskModeGuildSingleRankingList);
                            break;
                        case RankingListType.AllianceEvaluateScore:
                            SetToUIMode(TaskModeAllianceSingleRankingList);
                            break;
                        default:
                            SetToUIMode(TaskModePersonSingleRankingList);
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// For personal types, the player's own entry opens character info in self mode at once and
        /// passes on the background manager. Another player's entry first sends an observe request
        /// and opens the other-player mode only when a non-null reply arrives. Guild and alliance
        /// entries start their own tasks, and this task pauses only when those report success.
        /// </summary>
        private void OnRankingItemDetailButtonClick(RankingListType type, RankingTargetInfo info) {
            if (!IsUIInputEnable) {
                return;
            }

            switch (type) {
                case RankingListType.KillRecordCount:
                case RankingListType.KillRecordBindMoneyValue:
                case RankingListType.ContinueKillCount:
                case RankingListType.CharacterEvaluateScore: {

                    var targetInfo = (RankingPlayerBasicInfo) info.m_target;
                    // Own entry is recognised by comparing the entry's game user id with the one
                    // held by the player context.
                    if (targetInfo.m_gameUserId == PlayerCtx.m_gameUserId) {
                        Pause();
                        var uiIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                        uiIntent.SetParam(IntentParamKeyBackgroundManager,m_backgroundManager);
                        UIManager.Instance.StartUITask(uiIntent, true, false);
                    }
                    else {
                        // 发送观察其它玩家的请求
                        StartCharactorObserverReq(targetInfo.m_gameUserId, (ack) => {
                            if (ack != null) {
                                Pause();
                                var uiIntent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                                uiIntent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, ack);
                                UIManager.Instance.StartUITask(uiIntent, true, false);
                            }
                        });
                    }
                }
                    break;
                case RankingListType.GuildEvaluateScore: {
                    var targetInfo = (RankingGuildBasicInfo) info.m_target;
                    GuildManagerUITask.StartGuildManagerUITaskWithPrepare(targetInfo.m_guild, CurrentIntent, "ModeInfo", (res) => { if (res) { Pause(); } });
                }
                    break;
                case RankingListType.AllianceEvaluateScore: {
                    var targetInfo = (RankingAllianceBasicInfo) info.m_target;
                    AllianceInfoUITask.StartTask(targetInfo.m_allianceId, CurrentIntent, (res) => { if (res) { Pause(); } });
                }
                    break;
            }
        }

        /// <summary>
        /// Must stay one-for-one with UnRegUIEvent; a handler added here but not removed there
        /// would survive a stop and fire twice after the next start.
        /// </summary>
        private void RegUIEvent() {
            m_mainCtrl.EventOnPersonRankingToggleClick += OnPersonRankingButtonClick;
            m_mainCtrl.EventOnAllianceRankingToggleClick += OnAllianceRankingButtonClick;
            m_mainCtrl.EventOnGuildRankingToggleClick += OnGuildRankingButtonClick;
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;

            m_mainCtrl.m_totalRankingUICtrl.EventOnEnterSingleRankingListButtonClick += OnEnterSingleRankingListButtonClick;
            m_mainCtrl.m_singleRankingUICtrl.EventOnRankingItemDetailButtonClick += OnRankingItemDetailButtonClick;
        }

        private void UnRegUIEvent() {
            m_mainCtrl.EventOnPersonRankingToggleClick -= OnPersonRankingButtonClick;
            m_mainCtrl.EventOnAllianceRankingToggleClick -= OnAllianceRankingButtonClick;
            m_mainCtrl.EventOnGuildRankingToggleClick -= OnGuildRankingButtonClick;
            m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
            m_mainCtrl.EventOnBackButtonClick -= OnBackButtonClick;

            m_mainCtrl.m_totalRankingUICtrl.EventOnEnterSingleRankingListButtonClick -= OnEnterSingleRankingListButtonClick;
            m_mainCtrl.m_singleRankingUICtrl.EventOnRankingItemDetailButtonClick -= OnRankingItemDetailButtonClick;
        }

        /// <summary>
        /// Skips everything when already in the target mode, so clicking the current tab sends no
        /// request and does not touch the throttle; otherwise the mode switches only after the
        /// request succeeds.
        /// </summary>
        private void SetToPersonalTotalRankMode() {
            if (m_currMode != TaskModePersonTotalRankingList) {
                StartPersonalTotalRankingInfoReq((result) => {
                    if (result) {
                        SetToUIMode(TaskModePersonTotalRankingList);
                    }
                });
            }
        }

        private void SetToAllianceTotalRankMode() {
            if (m_currMode != TaskModeAllianceTotalRankingList) {
                StartAllianceTotalRankingInfoReq((result) => {
                    if (result) {
                        SetToUIMode(TaskModeAllianceTotalRankingList);
                    }
                });
            }
        }

        private void SetToGuildTotalRankMode() {
            if (m_currMode != TaskModeGuildTotalRankingList) {
                StartGuildTotalRankingInfoReq((result) => {
                    if (result) {
                        SetToUIMode(TaskModeGuildTotalRankingList);
                    }
                });
            }
        }

        /// <summary>
        /// The ranking client's check can refuse the query, in which case its error code is shown.
        /// Next comes a one-second throttle: if the last accepted request was at 5.0 s, a new one
        /// at 5.6 s is refused because 6.0 &gt; 5.6, while one at 6.2 s passes. The timestamp is
        /// recorded before sending, so a request that fails still blocks the next second.
        /// </summary>
        private void StartPersonalTotalRankingInfoReq(Action<bool> onEnd) {
            int errorCode;
            if (!LbRankingListClient.CheckRankingListInfoQuery(RankingListType.Max, 1, out errorCode)) {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                    onEnd(false);
                return;
            }



            if (m_lastPersonalTotalRankingListInfoReqTime.AddSeconds(TotalRankingListInfoReqIntervalMin) > Timer.m_currTime) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1722);
                if (onEnd != null)
                    onEnd(false);
                return;
            }
            m_lastPersonalTotalRankingListInfoReqTime = Timer.m_currTime;

            // The handler only reports the outcome: Result 0 gives true, and anything else shows
            // the error and gives false. On a network error or an unexpected task type, onEnd is
            // not called at all. The data itself is read afterwards from the ranking client in
            // UpdateDataCache.
            var task = new RankingFirstPlayerRankingInfoNetworkTask();
            task.EventOnStop += (returnTask) => {
                var task1 = returnTask as RankingFirstPlayerRankingInfoNetworkTask;
                if (task1 == null || task1.IsNetworkError) {
                    return;
                }

                if (task1.Result == 0) {
                    if (onEnd != null)
                        onEnd(true);
                }
                else {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task1.Result);
                    if (onEnd != null)
                        onEnd(false);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Same checks and callback rules as the personal request, but with its own timestamp, so a
        /// guild request made right after a personal one is not throttled.
        /// </summary>
        private void StartGuildTotalRankingInfoReq(Action<bool> onEnd) {
            int errorCode;
            if (!LbRankingListClient.CheckRankingListInfoQuery(RankingListType.Max, 1, out errorCode)) {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                    onEnd(false);
                return;
            }


            if (m_lastGuildTotalRankingListInfoReqTime.AddSeconds(TotalRankingListInfoReqIntervalMin) > Timer.m_currTime) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1722);
                if (onEnd != null)
                    onEnd(false);
                return;
            }
            m_lastGuildTotalRankingListInfoReqTime = Timer.m_currTime;

            var task = new RankingFirstGuildRankingInfoNetworkTask();
            task.EventOnStop += (returnTask) => {
                var task1 = returnTask as RankingFirstGuildRankingInfoNetworkTask;
                if (task1 == null || task1.IsNetworkError) {
                    return;
                }

                if (task1.Result == 0) {
                    if (onEnd != null)
                        onEnd(true);
                }
                else {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task1.Result);
                    if (onEnd != null)
                        onEnd(false);
                }
            };

            task.Start();
        }

        /// <summary>
        /// Same rules again, throttled on the alliance timestamp alone.
        /// </summary>
        private void StartAllianceTotalRankingInfoReq(Action<bool> onEnd) {
            int errorCode;
            if (!LbRankingListClient.CheckRankingListInfoQuery(RankingListType.Max, 1, out errorCode)) {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                    onEnd(false);
                return;
            }

            if (m_lastAllianceTotalRankingListInfoReqTime.AddSeconds(TotalRankingListInfoReqIntervalMin) > Timer.m_currTime) {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1722);
                if (onEnd != null)
                    onEnd(false);
                return;
            }
            m_lastAllianceTotalRankingListInfoReqTime = Timer.m_currTime;

            var task = new RankingFirstAllianceRankingInfoNetworkTask();
            task.EventOnStop += (returnTask) => {
                var task1 = returnTask as RankingFirstAllianceRankingInfoNetworkTask;
                if (task1 == null || task1.IsNetworkError) {
                    return;
                }

                if (task1.Result == 0) {
                    if (onEnd != null)
                        onEnd(true);
                }
                else {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task1.Result);
                    if (onEnd != null)
                        onEnd(false);
                }
            };
            task.Start();
        }

        /// <summary>
        /// No time throttle here; it checks and requests 100 entries of the given type. For the
        /// alliance list, if the player has an alliance whose basic info is not cached, that info
        /// is fetched first and onEnd receives true afterwards whatever the fetch returns, so the
        /// alliance detail collector can add the player's own logo.
        /// </summary>
        private void StartSingleRankingInfoReq(RankingListType rankingListType, Action<bool> onEnd) {
            int errorCode;
            if (!LbRankingListClient.CheckRankingListInfoQuery(rankingListType, 100, out errorCode)) {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                    onEnd(false);
                return;
            }


            var task = new RankingListInfoGetNetworkTask(rankingListType, 100);
            task.EventOnStop += (returnTask) => {
                var task1 = returnTask as RankingListInfoGetNetworkTask;
                if (task1 == null || task1.IsNetworkError) {
                    return;
                }

                if (task1.Result == 0) {
                    if (rankingListType == RankingListType.AllianceEvaluateScore) {

                        var lbGuild = PlayerCtx.GetLBGuild();
                        if (lbGuild.GetAllianceId() == 0 || lbGuild.GetAllianceBasicInfo() != null) {
                            if (onEnd != null)
                                onEnd(true);
                        }
                        else {
                            AllianceInfoReqNetworkTask.StartTask(lbGuild.GetAllianceId(),
                                (allianceInfo) => {
                                if (onEnd != null)
                                    onEnd(true);
                            });
                        }
                    }
                    else {
                        if (onEnd != null)
                            onEnd(true);
                    }
                }
                else {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task1.Result);
                    if (onEnd != null)
                        onEnd(false);
                }

            };
            task.Start();
        }

        /// <summary>
        /// A zero m_ackResult passes the observer info on; a non-zero one shows its error and
        /// passes null, which the caller treats as nothing to open. A network error calls nothing.
        /// </summary>
        private void StartCharactorObserverReq(string playerGameUserId, Action<CharactorObserverAck> onEnd) {
            var task = new CharactorObserveReqNetTas(playerGameUserId);
            task.EventOnStop += (returnTask) => {
                var task1 = returnTask as CharactorObserveReqNetTas;
                if (task1 == null || task1.IsNetworkError) {
                    return;
                }

                int errCode = task1.m_ackResult;
                if (errCode == 0) {
                    if (onEnd != null)
                        onEnd(task1.m_charactorObserverAckInfo);
                }
                else {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                    if (onEnd != null)
                        onEnd(null);
                }
            };
            task.Start();
        }
        /// <summary>
        /// Every in-task mode change goes through here: it writes the new target mode into the
        /// current intent and reruns the update pipeline with it. It does not set m_currMode
        /// itself.
        /// </summary>
        private void SetToUIMode(string mode) {
            ((UIIntentReturnable) m_currIntent).TargetMode = mode;
            StartUpdatePipeLine(m_currIntent);
        }

        /// <summary>
        /// Builds a state effect for the main window's state controller, naming the target state by
        /// the CommonUIState value's name, either Show or Close.
        /// </summary>
        private UIPlayingEffectInfo CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState) {
            return new UIPlayingEffectInfo(m_mainCtrl.m_windowsStateCtrl,
                isShow ? CommonUIState.Show.ToString() : CommonUIState.Close.ToString(), immediateComplete, allowToRefreshSameState);
        }
        /// <summary>
        /// Same as CreateMainWindowProcess, but for the single-list panel's own state controller.
        /// </summary>
        private UIPlayingEffectInfo CreateSingleRankingUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState) {
            return new UIPlayingEffectInfo(m_mainCtrl.m_singleRankingUICtrl.m_windowStateCtrl,
                isShow ? CommonUIState.Show.ToString() : CommonUIState.Close.ToString(), immediateComplete, allowToRefreshSameState);
        }
        /// <summary>
        /// Same again, for the total-list panel's state controller.
        /// </summary>
        private UIPlayingEffectInfo CreateTotalRankingUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState) {
            return new UIPlayingEffectInfo(m_mainCtrl.m_totalRankingUICtrl.m_windowStateCtrl,
                isShow ? CommonUIState.Show.ToString() : CommonUIState.Close.ToString(), immediateComplete, allowToRefreshSameState);
        }
        /// <summary>
        /// Looked up on every access rather than stored, so it always follows the current player
        /// context.
        /// </summary>
        private LogicBlockRankingListClient LbRankingListClient {
            get { return PlayerCtx.GetLBRankingList(); }
        }

        /// <summary>
        /// The as-cast yields null if the game manager's context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        protected override LayerDesc[] LayerDescArray {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// Used as the target task name of the intent built in StartRankingListUITask.
        /// </summary>
        public const string TaskName = "RankingListUITask";
    }
}

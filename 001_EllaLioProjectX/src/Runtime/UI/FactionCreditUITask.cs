/*
 * Shows the faction credit panel: one row per grand faction with its credit level progress and
 * currency, plus weekly faction credit quest reward progress and a reward box for claiming it. The
 * task opens through the UI manager with an intent flag for the open animation. Its pipeline first
 * fills a cache of faction credit values in UpdateDataCache, then draws in UpdateView. Pipeline
 * state masks pick what is refreshed: the main panel mask on start, resume and after a successful
 * claim, the reward box mask after the reward button. Clicking a faction row raises the close
 * event, whose callback raises the switch-task event that opens the detail task.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditUITask : UITaskBase
    {
        /// <summary>
        /// Config ID of the weekly reward row with the largest Progress, written by
        /// GetMaxWeekCount. It is static, so all instances share it, and it keeps its starting
        /// value until that method finds a row.
        /// </summary>
        public static int MAX_WEEKLY_COUNT_TABLE_ID = 1;
        public FactionCreditUIController m_MainCtrl;
        public FactionCreditLevelRewardInfoUIController m_weekRewardInfoCtrl;
        public const FactionCreditLevel MAX_FACTION_CREDIT_LEVEL = FactionCreditLevel.FactionCreditLevel_P3;
        public const GrandFaction Max_GRAND_FACTION = GrandFaction.GrandFaction_USG;

        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Each value is cast to int and used as a mask bit on the current pipeline context, so the
        /// data and view stages know which part to refresh.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            MainPanel,
            RewardBoxPanel,
        }
        /// <summary>
        /// The layer name here must match m_attachLayerName in each controller description below,
        /// or the controllers have no layer to attach to.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "FactionCreditUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/FactionCreditUIPrefab.prefab",
                m_isUILayer = true
            }
        };
        /// <summary>
        /// Order matters: InitAllUIControllers takes index 0 as the main controller and index 1 as
        /// the weekly reward box controller.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "FactionCreditUILayer",
                m_attachPath = "FactionCreditUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditUIController"),
                m_ctrlName = "FactionCreditUIController"
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "FactionCreditUILayer",
                m_attachPath = "FactionCreditUIPrefab/FactionCreditBox",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.FactionCreditLevelRewardInfoUIController"),
                m_ctrlName = "FactionCreditLevelRewardInfoUIController"
            },
        };

        /// <summary>
        /// Static and zero until GetMaxWeekCount runs; it is recomputed whenever it is still zero
        /// or less. UpdateView divides by it and compares the completed quest count against it.
        /// </summary>
        private static int MAX_WEEKLY_COUNT = 0;
        /// <summary>
        /// Raised by CloseFactionCreditUIPanel; the subscriber gets a callback to run after
        /// pausing, an ignore-animation flag and a repeatable user guide flag.
        /// </summary>
        public event Action<Action, bool, bool> EventOnFactionCreditUIClose;

        /// <summary>
        /// Raised by RequestSwitchTask; the subscriber gets a callback that receives the intent to
        /// return to.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnFactionItemSwitchTask;

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Uses an "as" cast, so it yields null when the global player context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        public FactionCreditUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// Builds an intent named after this task with the open-animation flag, then starts it
        /// through the UI manager. A failed start is logged, and the method returns null when
        /// nothing started or the result is not this task type.
        /// </summary>
        public static FactionCreditUITask StartFactionCreditUITask(bool isPlayOpenAnim = true, Action onResLoadEnd = null)
        {
            UIIntentCustom intent = new UIIntentCustom("FactionCreditUITask", null)
            {
            };
            intent.SetParam(FactionCreditUITask.IsPlayPanelOpenAaim_ParamKey, isPlayOpenAnim);
            UITaskBase uiTask = UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd, null);
            if (uiTask == null)
            {
                UnityEngine.Debug.LogError("StartFactionCreditUITask Fail !");
            }
            return uiTask as FactionCreditUITask;
        }

        /// <summary>
        /// Reuses the current intent and flips isImmediate into the animation flag, so isImmediate
        /// true means no open animation. The intent is then passed back to the UI manager.
        /// </summary>
        public void ShowFactionCreditPanel(bool isImmediate = false, Action<bool> onEnd = null)
        {
            UIIntentCustom uiintentCustom = this.CurrentIntent as UIIntentCustom;
            uiintentCustom.SetParam(FactionCreditUITask.IsPlayPanelOpenAaim_ParamKey, !isImmediate);
            UIManager.Instance.StartUITask(uiintentCustom, true, false, null, onEnd);
        }

        /// <summary>
        /// If the task is not running, onEnd(true) is called at once. Otherwise the main
        /// controller's hide process plays, and the task pauses only after it ends.
        /// </summary>
        public void HideFactionCreditPanel(bool isImmediate, Action<bool> onEnd = null)
        {
            if (this.State != EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            CommonUIStateEffectProcess panelShowOrHideProcess = this.m_MainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
            this.PlayUIProcess(panelShowOrHideProcess, true, delegate (UIProcess process, bool result)
            {
                // Pausing after the hide animation keeps the panel visible while it plays; OnPause
                // then removes the 3D blur.
                this.Pause();
                if (onEnd != null)
                {
                    onEnd(result);
                }
            }, false);
        }
        public void SetBackGroundManager(IUIBackgroundManager backgroundManager)
        {
            this.m_backgroundManager = backgroundManager;
        }

        /// <summary>
        /// The pipeline context must be fetched before EnablePipelineStateMask, which writes into
        /// it.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            EnablePipelineStateMask(PipeLineStateMaskType.MainPanel);

            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// The layer can leave the scene stack while paused, so it is pushed again before the
        /// resume pipeline draws into it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            EnablePipelineStateMask(PipeLineStateMaskType.MainPanel);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            // Stores the current mode in the intent, so a later resume with this intent returns to
            // the same mode.
            this.m_currIntent.TargetMode = this.m_currMode;
            base.OnPause();
        }

        protected override void OnStop()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            // Detaches the faction item handler before the base stop, while m_MainCtrl is still
            // set.
            UnRegisterUIEvent();
            base.OnStop();
        }

        /// <summary>
        /// Only one branch runs per pass: if both masks are set, the main panel branch wins and the
        /// reward box is not refreshed.
        /// </summary>
        protected override void UpdateView()
        {
            LogicBlockCharacterFactionBase lbCharacterFaction = this.PlayerCtx.GetLBCharacterFaction();
            LogicBlockFactionCreditQuestClient logicBlockFactionCreditQuestClient = PlayerCtx.GetLBFactionCreditQuest() as LogicBlockFactionCreditQuestClient;
            int curCompleteQuestCount = logicBlockFactionCreditQuestClient.GetFactionCreditQuestCompleteCount();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.MainPanel))
            {
                // Iterates the cache that GetFactionServerInfo filled during UpdateDataCache; each
                // key is a faction ID and each value its credit.
                var iterator = this.m_FactionServerInfo.GetEnumerator();
                while (iterator.MoveNext())
                {
                    int factionId = iterator.Current.Key;
                    ConfigDataFactionInfo fInfo = ConfigDataLoader.GetConfigDataFactionInfo(factionId);
                    FactionCreditLevel curFcLevel = FactionCreditDetailUITask.GetFactionLevelByFactionIDProxy(factionId, false);
                    ConfigDataFactionCreditLevelInfo fclInfo = ConfigDataLoader.GetConfigDataFactionCreditLevelInfo((int)curFcLevel);
                    GrandFaction grandFaction = PlayerCtx.GetLBCharacterFaction().GetGrandFactionByFactionId(factionId);
                    CurrencyType fCurrencyType = lbCharacterFaction.GetFactionCurrencyByGrandFaction(grandFaction);
                    long fCurrency = (long)PlayerCtx.GetLBCharacter().GetCreditCurrencyByCurrencyType(fCurrencyType);
                    int viewFcValue; int viewFcMaxValue;
                    // The credit value is truncated from float to int. Only the out values are
                    // used; the returned ratio is discarded here.
                    CacalFactionLevelProgress((int)iterator.Current.Value, curFcLevel, GetFactionCreditLevelInfo(curFcLevel), out viewFcValue, out viewFcMaxValue);
                    m_MainCtrl.UpdateViewChildFaction(factionId, fInfo, viewFcValue, viewFcMaxValue, fCurrency, fclInfo.NameStrKey, this.m_dynamicResCacheDict);
                }

                // For example, with 3 quests done and a weekly maximum of 5, the bar gets 0.6 and
                // the label reads "3/5".
                float progressVal = curCompleteQuestCount / (float)MAX_WEEKLY_COUNT;
                string progressStr = $"{curCompleteQuestCount.ToString()}/{MAX_WEEKLY_COUNT.ToString()}";
                m_MainCtrl.UpdateViewWeekReward(logicBlockFactionCreditQuestClient.IsFactionCreditQuestWeeklyRewardGet(MAX_WEEKLY_COUNT_TABLE_ID), progressVal, progressStr);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.RewardBoxPanel))
            {
                // The reward is marked reachable once the completed count reaches the weekly
                // maximum, e.g. 5 of 5 or more.
                bool isNeedGetReward = curCompleteQuestCount >= MAX_WEEKLY_COUNT;
                m_weekRewardInfoCtrl.UpdateView(logicBlockFactionCreditQuestClient.IsFactionCreditQuestWeeklyRewardGet(MAX_WEEKLY_COUNT_TABLE_ID), isNeedGetReward, this.m_dynamicResCacheDict);
            }
        }

        /// <summary>
        /// 计算国力详情进度条百分比
        /// </summary>
        /// <param name="curServerVal">服务器返回的国力数值</param>
        /// <param name="fcLv">玩家在该阵营下所处国力等级</param>
        /// <param name="fcLvInfo">玩家所处国力等级配置</param>
        /// <param name="curShowVal">当前显示国力数</param>
        /// <param name="curShowMaxVal">最大显示国力数（上限）</param>
        /// <returns></returns>
        public static float CacalFactionLevelProgress(int curServerVal, FactionCreditLevel fcLv, ConfigDataFactionCreditLevelInfo fcLvInfo, out int curShowVal, out int curShowMaxVal)
        {
            // Example: level 8 with MinValue 100 and MaxValue 199 and a server value of 150 gives
            // reduceVal 100, shown maximum 199-100+1=100, shown value 50 and ratio 0.5. Below
            // level 6 the shown value is always MinValue. At exactly level 6 nothing is subtracted
            // and the raw server value is shown. From level 10 up, the +1 is dropped.
            int reduceVal = (int)fcLv <= 6 ? 0 : fcLvInfo.MinValue;
            // 策划需求：到达标兵为止的国力等级需要展示成MIN - MAX 实际上数值是从0 - MAX
            curShowMaxVal = (int)fcLv < 10 ? (fcLvInfo.MaxValue - reduceVal + 1) : (fcLvInfo.MaxValue - reduceVal);
            curShowVal = (int)fcLv < 6 ? fcLvInfo.MinValue : curServerVal - reduceVal;

            // Clamp01 keeps the ratio between 0 and 1. A shown value above the maximum gives 1,
            // and a negative one gives 0.
            return Mathf.Clamp01(curShowVal / (float)curShowMaxVal);
        }

        /// <summary>
        /// Empties the faction credit cache on pause, so the next main panel pass reads the values
        /// again from the player's faction data.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            this.m_FactionServerInfo.Clear();
            base.ClearContextOnPause();
        }

        /// <summary>
        /// Linear scan over all level rows; returns the first row whose level matches, or null if
        /// none does.
        /// </summary>
        private ConfigDataFactionCreditLevelInfo GetFactionCreditLevelInfo(FactionCreditLevel lv)
        {
            var dict = ConfigDataLoader.GetAllConfigDataFactionCreditLevelInfo();
            foreach (var item in dict)
            {
                if (item.Value.FactionCreditLevel == lv)
                    return item.Value;
            }

            return null;
        }

        /// <summary>
        /// Only the main panel needs the cache. The reward box reads its data straight from the
        /// quest client in UpdateView.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.MainPanel))
            {
                GetFactionServerInfo();
            }
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        // key : factionId; value : factionCreditValue
        private Dictionary<int, float> m_FactionServerInfo;
        /// <summary>
        /// Seeds the grand faction values 1 to 5 with credit 0, then copies the server credit where
        /// the map has that faction ID. Example: if only faction 12 has 340 on the server, the
        /// other four rows show 0 and faction 12 shows 340. Existing keys are kept, and no keys are
        /// removed.
        /// </summary>
        private Dictionary<int, float> GetFactionServerInfo()
        {
            LogicBlockCharacterFactionBase playerFaction = PlayerCtx.GetLBCharacterFaction();
            Dictionary<int, float> factionServerInfoDict = playerFaction.GetFactionCreditMap();
            if (this.m_FactionServerInfo == null)
            {
                this.m_FactionServerInfo = new Dictionary<int, float>();
            }

            for (int i = 1; i <= 5; i++)
            {
                int factionId = playerFaction.GetFactionIdByGrandFaction((GrandFaction)i);
                if (!this.m_FactionServerInfo.ContainsKey(factionId))
                {
                    this.m_FactionServerInfo.Add(factionId, 0);
                }

                if(factionServerInfoDict.ContainsKey(factionId))
                {
                    this.m_FactionServerInfo[factionId] = factionServerInfoDict[factionId];
                }
            }

            return m_FactionServerInfo;
        }
        /// <summary>
        /// Finds the weekly reward row with the largest Progress and keeps its ID. The comparison
        /// is strict, so on a tie the first row seen in dictionary order wins.
        /// </summary>
        private void GetMaxWeekCount()
        {
            if (MAX_WEEKLY_COUNT <= 0)
            {
                Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardInfo> dict = ConfigDataLoader.GetAllConfigDataFactionCreditQuestWeeklyRewardInfo();
                int maxCount = 0;

                foreach (var item in dict)
                {
                    if (item.Value.Progress > maxCount)
                    {
                        maxCount = item.Value.Progress;
                        MAX_WEEKLY_COUNT_TABLE_ID = item.Value.ID;
                    }
                }

                MAX_WEEKLY_COUNT = maxCount;
            }
        }

        /// <summary>
        /// The base call creates the controllers before they are cast by index. The reward box
        /// starts in its "Close" state.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_uiCtrlArray.Length != 0)
            {
                this.m_MainCtrl = (this.m_uiCtrlArray[0] as FactionCreditUIController);
                this.m_weekRewardInfoCtrl = (this.m_uiCtrlArray[1] as FactionCreditLevelRewardInfoUIController);
                this.m_weekRewardInfoCtrl.VisualUIState.SetToUIStateExtra("Close", false, true, null);
            }

            // Reads the weekly maximum from config on controller init, then attaches the button
            // handlers.
            GetMaxWeekCount();
            this.RegisterUIEvent();
        }

        /// <summary>
        /// Buttons are bound by name in the prefab; the faction row click comes through the main
        /// controller's event instead.
        /// </summary>
        protected void RegisterUIEvent()
        {
            m_MainCtrl.SetButtonClickListener("RewardButton", OnRewardButtonClick);
            m_weekRewardInfoCtrl.SetButtonClickListener("NoButton", OnRewardBoxCloseClick);
            m_weekRewardInfoCtrl.SetButtonClickListener("YesButton", OnRewardBoxGetClick);

            m_MainCtrl.SetButtonClickListener("PanelTipsOpenBtn", OnTipOpenButtonClick);
            m_MainCtrl.SetButtonClickListener("PanelTipsCloseBtn", OnTipCloseOpenButtonClick);
            m_MainCtrl.OnEventFactionItemClick += OnFactionItemButtonClick;
        }

        /// <summary>
        /// Runs from OnStop and removes the faction item handler added in RegisterUIEvent.
        /// </summary>
        protected void UnRegisterUIEvent()
        {

            m_MainCtrl.OnEventFactionItemClick -= OnFactionItemButtonClick;
        }

        private void OnTipOpenButtonClick(UIControllerBase ctr)
        {
            m_MainCtrl.PanelTipsStateCtr.SetToUIStateExtra("PanelOpen", false, true, null);
        }

        private void OnTipCloseOpenButtonClick(UIControllerBase ctr)
        {
            m_MainCtrl.PanelTipsStateCtr.SetToUIStateExtra("PanelClose", false, true, null);
        }

        /// <summary>
        /// Does nothing when no one subscribes. The subscriber decides when evntAfterPause runs.
        /// </summary>
        protected void CloseFactionCreditUIPanel(Action evntAfterPause, bool isIgnoreAnim = false, bool isReapeatableUserGuide = false)
        {
            if (this.EventOnFactionCreditUIClose != null)
            {
                this.EventOnFactionCreditUIClose(evntAfterPause, isIgnoreAnim, isReapeatableUserGuide);
            }
        }

        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (this.EventOnFactionItemSwitchTask != null)
            {
                this.EventOnFactionItemSwitchTask(onRequestEndAction);
            }
        }

        // 具体按钮响应逻辑
        private void OnFactionItemButtonClick(int factionId)
        {
            // The panel closes first. Only inside the close callback is a switch requested, and
            // the detail task is started with the returned intent, so it can come back to this
            // panel.
            this.CloseFactionCreditUIPanel(delegate
            {
                this.RequestSwitchTask(delegate (UIIntent returnIntent)
                {
                    FactionCreditDetailUITask.StartFactionCreditItemUITask(returnIntent, factionId, null, null);
                });
            }, false, false);
        }

        /// <summary>
        /// Opens the reward box only while the weekly reward is unclaimed. It then sets the reward
        /// box mask and reruns the pipeline, so UpdateView takes the reward box branch.
        /// </summary>
        private void OnRewardButtonClick(UIControllerBase ctr)
        {
            LogicBlockFactionCreditQuestClient logicBlockFactionCreditQuestClient = PlayerCtx.GetLBFactionCreditQuest() as LogicBlockFactionCreditQuestClient;
            if (!logicBlockFactionCreditQuestClient.IsFactionCreditQuestWeeklyRewardGet(MAX_WEEKLY_COUNT_TABLE_ID))
            {
                int factionId;
                ConfigDataFactionCreditQuestWeeklyRewardInfo weeklyInfo;
                // The availability check fills two out values that are not used later in this
                // method.
                logicBlockFactionCreditQuestClient.IsFactionCreditWeeklyRewardAvailable(MAX_WEEKLY_COUNT_TABLE_ID, out factionId, out weeklyInfo);
                m_weekRewardInfoCtrl.VisualUIState.SetToUIStateExtra("Show", false, true, null);

                // 刷新界面
                EnablePipelineStateMask(PipeLineStateMaskType.RewardBoxPanel);
                this.StartUpdatePipeLine(null, false, false, true, null);
            }
            else
            {
                // The reward was already claimed, so an error-code tip is shown instead of the
                // box.
                TipWindowUITask.ShowTipWindowWithErrorCode(ErrorCode.ErrorCodeFactionCreditWeeklyRewardAlreadyGet, true);
            }
        }

        private void OnRewardBoxCloseClick(UIControllerBase ctr)
        {
            m_weekRewardInfoCtrl.VisualUIState.SetToUIStateExtra("Close", false, true, null);
        }

        /// <summary>
        /// Handles three cases: unclaimed without enough progress shows a requirement tip,
        /// unclaimed with enough progress sends the claim request, and an already claimed reward
        /// does nothing.
        /// </summary>
        private void OnRewardBoxGetClick(UIControllerBase ctr)
        {
            FactionCreditLevelRewardInfoUIController targetCtr = ctr as FactionCreditLevelRewardInfoUIController;
            if (targetCtr.IsGet == false && !targetCtr.IsEnough)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildBenefits_NotReachingRequirementOnObtainingRewards);
                return;
            }
            
            if (targetCtr.IsGet == false && targetCtr.IsEnough)
            {
                m_weekRewardInfoCtrl.VisualUIState.SetToUIStateExtra("Close", false, true, null);
                // The box controller's current grand faction, cast to int, is sent as the
                // request's second argument.
                int remainFactionCreditQuestCompleteCount = (int)(ctr as FactionCreditLevelRewardInfoUIController).CurrentGrandFaction;
                FactionCreditQuestWeeklyRewardReqTask getWeeklyReward = new FactionCreditQuestWeeklyRewardReqTask(MAX_WEEKLY_COUNT_TABLE_ID, remainFactionCreditQuestCompleteCount);
                    // When the request stops, a network error ends silently, a result of 0 goes to
                    // RewardBoxGetEnd with the acknowledged grand faction, and any other result is
                    // shown as an error-code tip.
                    getWeeklyReward.EventOnStop += delegate (EllaLio.ZendaNex.Runtime.TaskNs.Task task)
                {
                    FactionCreditQuestWeeklyRewardReqTask reqTask = task as FactionCreditQuestWeeklyRewardReqTask;
                    if (reqTask.IsNetworkError)
                    {
                        return;
                    }
                    if (reqTask.SetReqResult == 0)
                    {
                        RewardBoxGetEnd(MAX_WEEKLY_COUNT_TABLE_ID, reqTask.GrandFactionAck, targetCtr);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.SetReqResult, true);
                    }
                };
                // The request is sent here; the handler above must be attached before this call so
                // the stop event is not missed.
                getWeeklyReward.Start(null, null);
            }
        }

        /// <summary>
        /// Closes the box and shows a success tip naming the granted grand faction. It then shows
        /// one tip for each credit reward and each store item whose FactionId matches the
        /// controller's current faction. Last, it reruns the main panel pipeline so the rows and
        /// weekly progress show the claim.
        /// </summary>
        private void RewardBoxGetEnd(int id, GrandFaction faction,FactionCreditLevelRewardInfoUIController ctrl)
        {
            m_weekRewardInfoCtrl.VisualUIState.SetToUIStateExtra("Close", false, true, null);
            string tips = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditWeeklyGetSucess), StringFormatUtil.GetGrandFactionName(faction));
            TipWindowUITask.ShowTipWindow(tips);
            if (ctrl.m_curSelectInfo != null)
            {
                foreach (var item in ctrl.m_curSelectInfo.CreditRewardList)
                {
                    if (item.FactionId == ctrl.m_CurFactionID)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetCreditRewardInfoString(item));
                    }
                }

                foreach (var item in ctrl.m_curSelectInfo.StoreItemList)
                {
                    if (item.FactionId == ctrl.m_CurFactionID)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetCreditRewardItemInfoString(item));
                    }
                }
            }


            EnablePipelineStateMask(PipeLineStateMaskType.MainPanel);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Only moves the layer when it is already in the scene stack; otherwise nothing happens.
        /// </summary>
        public void BringLayerToTop()
        {
            if (this.MainLayer != null && this.MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Returning true makes the pipeline load dynamic resources, which fill
        /// m_dynamicResCacheDict used by UpdateView.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Returning true makes the pipeline run UpdateDataCache on every update, not only the
        /// first.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Parameter key shared by StartFactionCreditUITask and ShowFactionCreditPanel for the
        /// open-animation flag.
        /// </summary>
        public const string IsPlayPanelOpenAaim_ParamKey = "IsPlayPanelOpenAaim";
        public const string TaskName = "FactionCreditUITask";
        public const float QuestRewardFactionCreditFactor = 0.1f;

        /// <summary>
        /// User guide version of the faction row click: it targets the faction of the player's
        /// motherland and passes onEnd on to the detail task.
        /// </summary>
        public void OnFactionItemButtonClick_UserGuide(Action<bool> onEnd = null)
        {
            GrandFaction motherLand = PlayerCtx.GetLBCharacter().GetMotherLand();
            int selfFactionID = PlayerCtx.GetLBCharacterFaction().GetFactionIdByGrandFaction(motherLand);
            // 关闭UI -> 打开详情UI
            this.CloseFactionCreditUIPanel(delegate
            {
                this.RequestSwitchTask(delegate (UIIntent returnIntent)
                {
                    FactionCreditDetailUITask.StartFactionCreditItemUITask(returnIntent, selfFactionID, onEnd, null);
                });
            }, false, false);
        }

        /// <summary>
        /// Looks up the row for the player's motherland faction. The dictionary indexer throws
        /// KeyNotFoundException if no row has that ID.
        /// </summary>
        public RectTransform GetItemRectTransByGrandFaction()
        {
            GrandFaction motherLand = PlayerCtx.GetLBCharacter().GetMotherLand();
            int selfFactionID = PlayerCtx.GetLBCharacterFaction().GetFactionIdByGrandFaction(motherLand);
            FactionCreditItemUIController factionItem = m_MainCtrl.m_FactionCreditItemUICtrlDict[selfFactionID];
            return factionItem.transform as RectTransform;
        }

        /// <summary>
        /// Uses the fixed grand faction ECD, not the player's motherland. It returns the path of
        /// that row's bar group relative to the main controller's object, and logs the group name
        /// on the error channel.
        /// </summary>
        public string GetFristFactionItemPath() {
            GrandFaction motherLand = GrandFaction.GrandFaction_ECD;
            int selfFactionID = PlayerCtx.GetLBCharacterFaction().GetFactionIdByGrandFaction(motherLand);
            FactionCreditItemUIController factionItem = m_MainCtrl.m_FactionCreditItemUICtrlDict[selfFactionID];
            Debug.LogError("GetFristNpcItemPath ---- " + factionItem.BarGroup.gameObject.name);
            return UserGuideUITask.GetGameObjectPath(m_MainCtrl.m_FactionCreditItemUICtrlDict[selfFactionID].BarGroup.gameObject, m_MainCtrl.gameObject, true);
        }
      
        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// After the base step, on the first pipeline or a resume, fires the enter-faction user
        /// guide trigger. This happens only when the action plan manager task's current tab is
        /// FactionCredit.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                ActionPlanManagerUITask actionPlanManagerUITask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true) as ActionPlanManagerUITask;
                if(actionPlanManagerUITask.m_currTabType == ActionPlanTabType.FactionCredit)
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterFactionUI);
            }
        }
    }
}

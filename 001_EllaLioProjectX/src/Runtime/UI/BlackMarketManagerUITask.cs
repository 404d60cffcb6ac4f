/*
 * Runs the shop screen as a parent UI task that owns one panel layer and hosts up to seven
 * separately running sub-tasks, one per mode string such as MonthCard, ResourceShop or IrShop, and
 * shows only the current mode's panel at a time. The static starters build an intent that carries
 * the mode and optional shop parameters. PrepareForStartOrResume then starts two things: a shared
 * recharge data request and the current mode's sub-task prepare. Each of the two ends in
 * OnPrepareDataEnd, which reports once both nullable success flags are set. Each sub-task's
 * resource-load callback sets its own flag, and IsLoadAllResCompleted combines that flag with the
 * base state for the current mode. Tab and money buttons call SwitchToUIMode, which prepares the
 * target sub-task and reruns the update pipeline with the CategoryTypeChanged bit, so UpdateView
 * hides every panel and shows the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Mode strings in every switch below must match the names registered in
    /// InitlizeBeforeManagerStartIt. A mode missing from a switch gets no sub-task and no panel,
    /// and IsLoadAllResCompleted never reports it as loaded.
    /// </summary>
    public class BlackMarketManagerUITask : UITaskBase
    {
        /// <summary>
        /// Bound from the first entry of m_uiCtrlArray in AutomationInitUIControllers. It stays
        /// null until InitAllUIControllers runs, which is why OnRequestRefreshMoneyInfo checks it
        /// before use.
        /// </summary>
        private BlackMarketManagerUIController m_blackMarketManagerUIController;

        //Notify to Enter BlackMarke
        public static event Action<string> EventOnEnterBlackMark;

        /// <summary>
        /// Bit indices for the pipeline context's update mask; the value is cast to int in
        /// EnablePipelineStateMask and IsPipelineStateMaskNeedUpdate.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            /// <summary>
            /// Marked on start, on resume and on each successful mode switch. UpdateView swaps the
            /// visible sub-task panel only when this bit is marked.
            /// </summary>
            CategoryTypeChanged
        }

        //subtask
        private BlackMarketResourceShopUITask m_resourceShopUITask;
        /// <summary>
        /// Each sub-task field stays null until that mode's prepare first succeeds. It then holds
        /// the instance found by type name until OnStop clears it, and the show/hide helpers return
        /// null while it is null.
        /// </summary>
        private MonthCardUITask m_monthCardUITask;
        private WeelyGiftPackageUITask m_weeklyGiftPackageUITask;
        private DailyGiftPackageUITask m_dailyGiftPackageUITask;
        private SpecialGiftPackageUITask m_specialGiftPackageUITask;
        private RechargeItemShopUITask m_rechargeItemShopUITask;
        private BlackMarketIrShopUITask m_irShopUITask;

        /// <summary>
        /// Tri-state result of the shared data request: null while pending, then the outcome.
        /// OnPrepareDataEnd acts only when both this flag and the next one are non-null.
        /// </summary>
        private bool? m_isPrepareSuccessForCommonData;
        /// <summary>
        /// Result of the current mode's sub-task prepare. It is cleared to null at the start of
        /// PrepareDataForCurMode and filled by the sub-task's prepare callback.
        /// </summary>
        private bool? m_isPrepareDataSuccessForCurMode;

        //load res
        private bool m_isBlackMarketResourceShopResLoadComplete;
        /// <summary>
        /// Per-sub-task resource-load flags, each set by its matching load-complete callback and
        /// read for the current mode in IsLoadAllResCompleted. Nothing in this class sets them back
        /// to false.
        /// </summary>
        private bool m_isMonthCardResLoadComplete;
        private bool m_isWeelyGiftPackageResLoadComplete;
        private bool m_isDailyGiftPackageResLoadComplete;
        private bool m_isSpecialGiftPackageResLoadComplete;
        private bool m_isRechargeItemShopResLoadComplete;
        private bool m_isBlackMarketIrShopResLoadComplete;

        //UIIntent params key
        private const string ParamKeyResourceShopCategroy = "ResourceShopCategroy";

        /// <summary>
        /// Intent key for an ILBItem given by the IrShop and ResourceShop starters.
        /// PrepareStartResourceShop reads it and clears it to null after use.
        /// </summary>
        private const string ParamKeyResourceShopDefaultItem = "ResourceShopDefaultItem";
        
        /// <summary>
        /// Intent key for a BlackMarketShopItemType stored as an int. PrepareStartResourceShop
        /// reads it and writes 0 back after use, and passes on only values 1 through 6 as an item
        /// type.
        /// </summary>
        private const string ParamKeyResourceShopDefaultItemType = "ResourceShopDefaultItemType";

        /// <summary>
        /// Built once in the constructor and handed to the base through the LayerDescArray and
        /// UICtrlDescArray overrides.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// The base task name is always the class name, which is the same string the static
        /// starters put into their intents.
        /// </summary>
        public BlackMarketManagerUITask(string name) : base(typeof(BlackMarketManagerUITask).Name)
        {
            // One UI layer is loaded from the prefab path. Its layer name is the one the
            // controller description below attaches to.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "BlackMarketManagerUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/BlackMarketManagerUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    // Attaches a single controller at the layer root, created from the type name
                    // string. AutomationInitUIControllers expects this controller at index 0 of
                    // m_uiCtrlArray.
                    m_attachLayerName = "BlackMarketManagerUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BlackMarketManagerUIController"),
                    m_ctrlName = "BlackMarketManagerUIController",
                },
            };
        }

        /// <summary>
        /// Generic starter for any mode string. PrepareForStartOrResume replaces an unregistered
        /// mode with the first registered one.
        /// </summary>
        public static void StartBlackMarketManagerUITaskWithPrepare(UIIntent returnToIntent, string mode,
            Action<bool> onPrepareEnd, Action<bool> onPipelineEnd = null)
        {
            // With a return intent the task gets a UIIntentReturnable, which OnBackButtonClick
            // needs in order to go back. Without one, Back only stops this task.
            UIIntentCustom intent = returnToIntent == null ? 
                new UIIntentCustom(typeof(BlackMarketManagerUITask).Name, mode) : 
                new UIIntentReturnable(returnToIntent, typeof(BlackMarketManagerUITask).Name, mode);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true, onPipelineEnd);
            // Raised right after the prepare is requested, not when it ends, with the intent's
            // TargetMode at that moment.
            EventOnEnterBlackMark?.Invoke(intent.TargetMode);
        }

        /// <summary>
        /// Opens IrShop with a shop category and default item stored in the intent.
        /// PrepareStartIrShop reads only the category and clamps it to its own range.
        /// </summary>
        public static void StartBlackMarketManagerUItaskToIrShopWithPrepare(
            UIIntent returnToIntent, Action<bool> onPrepareEnd, ResourceShopItemCategory category, ILBItem defaultItem)
        {
            UIIntentCustom intent = returnToIntent == null
                ? new UIIntentCustom(typeof(BlackMarketManagerUITask).Name, "IrShop")
                : new UIIntentReturnable(returnToIntent, typeof(BlackMarketManagerUITask).Name, "IrShop");
            // The category is stored under a key shared with the ResourceShop starters. The two
            // prepares read it with different fallbacks: CatalystItem for IrShop and PersonalShop
            // for ResourceShop.
            intent.SetParam(ParamKeyResourceShopCategroy, category);
            intent.SetParam(ParamKeyResourceShopDefaultItem, defaultItem);

            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true);
            // Unlike the generic starter, the event always reports the literal mode name here.
            EventOnEnterBlackMark?.Invoke("IrShop");
        }

        /// <summary>
        /// Opens ResourceShop. PrepareStartResourceShop reads the category and default item from
        /// the intent and resets both keys after use, so they apply to one prepare only.
        /// </summary>
        public static void StartBlackMarketManagerUItaskToResourceShopWithPrepare(
            UIIntent returnToIntent, Action<bool> onPrepareEnd, ResourceShopItemCategory category, ILBItem defaultItem)
        {
            UIIntentCustom intent = returnToIntent == null
                ? new UIIntentCustom(typeof(BlackMarketManagerUITask).Name, "ResourceShop")
                : new UIIntentReturnable(returnToIntent, typeof(BlackMarketManagerUITask).Name, "ResourceShop");
            intent.SetParam(ParamKeyResourceShopCategroy, category);
            intent.SetParam(ParamKeyResourceShopDefaultItem, defaultItem);

            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true);
            EventOnEnterBlackMark?.Invoke("ResourceShop");
        }

        /// <summary>
        /// Like the ResourceShop starter, but it preselects an item type instead of an item.
        /// </summary>
        public static void StartBlackMarketManagerUItaskToResourceShopPointTypeWithPrepare(
            UIIntent returnToIntent,
            Action<bool> onPrepareEnd, 
            ResourceShopItemCategory category, 
            BlackMarketShopItemType defaultItemType)
        {
            UIIntentCustom intent = returnToIntent == null
                ? new UIIntentCustom(typeof(BlackMarketManagerUITask).Name, "ResourceShop")
                : new UIIntentReturnable(returnToIntent, typeof(BlackMarketManagerUITask).Name, "ResourceShop");
            intent.SetParam(ParamKeyResourceShopCategroy, category);
            // Stored as an int because PrepareStartResourceShop reads it with GetStructParam<int>.
            // That method turns values 1 to 6 back into the enum and treats anything else as
            // BlackMarketShopItemType_Max.
            intent.SetParam(ParamKeyResourceShopDefaultItemType, (int) defaultItemType);

            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd, true);
            EventOnEnterBlackMark?.Invoke("ResourceShop");
        }

        /// <summary>
        /// Registers the mode list. Its order matters because PrepareForStartOrResume falls back to
        /// the first entry, and UpdateView hands the same list to the controller for the available
        /// tabs and the selection.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // In the special edition only the two shop modes exist, so an unknown requested mode
            // falls back to IrShop. Otherwise it falls back to MonthCard.
            if (SDKHelper.IsSpecialEdition(SDKHelper.SpecialEditionMark.HuaWei))
            {
                RegisterModesDefine("IrShop", "ResourceShop");
            }
            else
            {
                // GiftPackage is served by the special gift package sub-task. SwitchToUIMode
                // rejects any mode not listed here.
                RegisterModesDefine("MonthCard", "GiftPackage", "WeeklyGiftPackage", "DailyGiftPackage", "Recharge", "ResourceShop", "IrShop");
            }
        }

        /// <summary>
        /// Starts both halves of preparation: the shared recharge data request and the current
        /// mode's sub-task prepare. Each half ends in OnPrepareDataEnd, and onPrepareEnd receives
        /// the AND of both results once both flags are set.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // Example: a starter asks for WeeklyGiftPackage in the special edition. That mode is
            // not registered there, so the intent is rewritten to IrShop, the first entry.
            if (!m_modeDefine.Contains(intent.TargetMode))
            {
                // FirstOrDefault yields null when no modes are registered, and a null mode takes
                // the else branch below.
                intent.TargetMode = m_modeDefine.FirstOrDefault();
            }
            string mode = intent.TargetMode;
            if (!string.IsNullOrEmpty(mode))
            {
                // Cleared here so that OnPrepareDataEnd treats common data as pending until
                // PrepareForCommonData sets the flag; the mode flag is cleared inside
                // PrepareDataForCurMode.
                m_isPrepareSuccessForCommonData = null;
                PrepareForCommonData(mode, onPrepareEnd);
                // Passing true for needRedirect hands this task's load-complete callback to the
                // sub-task, so its resource load shows up in IsLoadAllResCompleted. No pipeline
                // callback is passed here.
                PrepareDataForCurMode(intent, mode, onPrepareEnd, null, true);
            }
            else
            {
                // With no mode there is no sub-task to prepare, so both flags are set to true and
                // onPrepareEnd receives true at once.
                m_isPrepareSuccessForCommonData = true;
                m_isPrepareDataSuccessForCurMode = true;
                OnPrepareDataEnd(onPrepareEnd);
            }
        }


        #region Base logic Function

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context must be fetched before the mask is set, because
            // EnablePipelineStateMask writes into m_currPipeLineCtx.
            m_currPipeLineCtx = GetPipeLineCtx();

            // Marks the category bit so the first UpdateView hides every sub-task panel and shows
            // the current mode's panel.
            EnablePipelineStateMask(PipeLineStateMaskType.CategoryTypeChanged);

            // The 3D layer blur is on while the task runs; OnPause and OnStop turn it off.
            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnStart(intent, onPipelineEnd);
        }
        
        /// <summary>
        /// Handlers are removed from each prepared sub-task before it is stopped. Each field is
        /// then set to null, so a later successful prepare looks the sub-task up and subscribes
        /// again.
        /// </summary>
        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            
            if (m_resourceShopUITask != null)
            {
                m_resourceShopUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_resourceShopUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;
                m_resourceShopUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;

                m_resourceShopUITask.Stop();
                m_resourceShopUITask = null;
            }

            if (m_irShopUITask != null)
            {
                m_irShopUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_irShopUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;
                m_irShopUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;

                m_irShopUITask.Stop();
                m_irShopUITask = null;
            }

            if (m_weeklyGiftPackageUITask != null)
            {
                m_weeklyGiftPackageUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_weeklyGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;
                m_weeklyGiftPackageUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;

                m_weeklyGiftPackageUITask.Stop();
                m_weeklyGiftPackageUITask = null;
            }

            if (m_dailyGiftPackageUITask != null)
            {
                m_dailyGiftPackageUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_dailyGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;
                m_dailyGiftPackageUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;

                m_dailyGiftPackageUITask.Stop();
                m_dailyGiftPackageUITask = null;
            }

            if (m_monthCardUITask != null)
            {
                m_monthCardUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;
                m_monthCardUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_monthCardUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;

                m_monthCardUITask.Stop();
                m_monthCardUITask = null;
            }

            // The recharge sub-task only ever gets the money refresh handler in
            // PrepareStartRechargeItemShop, so only that handler is removed here.
            if (m_rechargeItemShopUITask != null)
            {
                m_rechargeItemShopUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;
                
                m_rechargeItemShopUITask.Stop();
                m_rechargeItemShopUITask = null;
            }

            if (m_specialGiftPackageUITask != null)
            {
                m_specialGiftPackageUITask.EventOnRequestSwitchTask -= OnRequestSwitchTask;
                m_specialGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause -= OnPauseBlackMarketManagerUITask;
                m_specialGiftPackageUITask.EventOnRequestRefreshMoneyInfo -= OnRequestRefreshMoneyInfo;
                
                m_specialGiftPackageUITask.Stop();
                m_specialGiftPackageUITask = null;
            }

            // The base stop runs after all sub-tasks have been stopped.
            base.OnStop();
        }

        /// <summary>
        /// Pauses every sub-task that has been prepared, not only the visible one, and turns off
        /// the background blur, which OnResume turns back on.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            
            if (m_resourceShopUITask != null)
            {
                m_resourceShopUITask.Pause();
            }

            if (m_irShopUITask != null)
            {
                m_irShopUITask.Pause();
            }

            if (m_weeklyGiftPackageUITask != null)
            {
                m_weeklyGiftPackageUITask.Pause();
            }

            if (m_dailyGiftPackageUITask != null)
            {
                m_dailyGiftPackageUITask.Pause();
            }

            if (m_monthCardUITask != null)
            {
                m_monthCardUITask.Pause();
            }

            if (m_rechargeItemShopUITask != null)
            {
                m_rechargeItemShopUITask.Pause();
            }
            
            if (m_specialGiftPackageUITask != null)
            {
                m_specialGiftPackageUITask.Pause();
            }
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Marking the category bit again makes UpdateView hide all panels and show the current
            // mode's panel on resume.
            EnablePipelineStateMask(PipeLineStateMaskType.CategoryTypeChanged);
            SceneManager.Instance.Enable3DLayerBlur(true);
            // The main layer is pushed back onto the scene stack only when it is not already in
            // it, so a resume never pushes it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            
            return base.OnResume(intent, onPipelineEnd);
        }

        #endregion

        #region Override Function
        
        /// <summary>
        /// Reports no data cache to refresh; UpdateDataCache is empty to match.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override void UpdateDataCache()
        {
        }
        
        /// <summary>
        /// Declares no dynamic resources; CollectAllDynamicResForLoad returns null to match.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }
        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }
        /// <summary>
        /// Resource loading is complete only when the base resources and the sub-task of the
        /// current mode have both finished loading. With no mode at all, there is nothing to wait
        /// for. An unknown non-empty mode never completes. Before this task's own pipeline runs
        /// (the sub-task the prepare started may report its load first), nothing is complete.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            if (!IsAnyPipeLineRuning()) return false;
            // The flags read here are only ever set to true in this class, so once a sub-task has
            // loaded, its mode counts as loaded in later pipelines as well.
            switch (m_currMode)
            {
                case "MonthCard":
                    return base.IsLoadAllResCompleted() && m_isMonthCardResLoadComplete;
                // GiftPackage is backed by the special gift package sub-task and its flag.
                case "GiftPackage":
                    return base.IsLoadAllResCompleted() && m_isSpecialGiftPackageResLoadComplete;
                case "WeeklyGiftPackage":
                    return base.IsLoadAllResCompleted() && m_isWeelyGiftPackageResLoadComplete;
                case "DailyGiftPackage":
                    return base.IsLoadAllResCompleted() && m_isDailyGiftPackageResLoadComplete;
                case "Recharge":
                    return base.IsLoadAllResCompleted() && m_isRechargeItemShopResLoadComplete;
                case "ResourceShop":
                    return base.IsLoadAllResCompleted() && m_isBlackMarketResourceShopResLoadComplete;
                case "IrShop":
                    return base.IsLoadAllResCompleted() && m_isBlackMarketIrShopResLoadComplete;
                default:
                    return string.IsNullOrEmpty(m_currMode);
            }
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        /// <summary>
        /// AutomationInitUIControllers must run first, because it assigns
        /// m_blackMarketManagerUIController, which the lines after it use.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            AutomationInitUIControllers();
            // The money add buttons route to other modes: Ir money to Recharge, guild trade money
            // to WeeklyGiftPackage, and personal trade and bind money to ResourceShop with a
            // preselected item type.
            m_blackMarketManagerUIController.SetButtonClickListener("DailyGiftPackgeButton", OnDailyGiftPackButtonClick);
            m_blackMarketManagerUIController.SetButtonClickListener("IrMoneyAddButton", OnIrMoneyAddButtonClick);
            m_blackMarketManagerUIController.SetButtonClickListener("GuildTradeMoneyAddButton", OnGuildTradeMoneyAddButtonClick);
            m_blackMarketManagerUIController.SetButtonClickListener("PersonalTradeMoneyAddButton", OnPersonalTradeMoneyAddButtonClick);
            m_blackMarketManagerUIController.SetButtonClickListener("BindMoneyAddButton", OnBindMoneyAddButtonClick);
        }

        /// <summary>
        /// For the current mode, calls ReturnFromRedirectPipLineOnLoadAllResCompleted on its
        /// sub-task, if that sub-task is prepared, before the base step. A mode that is not listed
        /// calls nothing.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            switch (m_currMode)
            {
                case "MonthCard":
                    if (m_monthCardUITask != null)
                    {
                        m_monthCardUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
                case "GiftPackage":
                    if (m_specialGiftPackageUITask != null)
                    {
                        m_specialGiftPackageUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
                case "WeeklyGiftPackage":
                    if(m_weeklyGiftPackageUITask != null)
                    {
                        m_weeklyGiftPackageUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
                case "DailyGiftPackage":
                    if (m_dailyGiftPackageUITask != null)
                    {
                        m_dailyGiftPackageUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
                case "Recharge":
                    if (m_rechargeItemShopUITask != null)
                    {
                        m_rechargeItemShopUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
                case "IrShop":
                    if (m_irShopUITask != null)
                    {
                        m_irShopUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }
                    break;
                case "ResourceShop":
                    if (m_resourceShopUITask != null)
                    {
                        m_resourceShopUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                    }

                    break;
            }
            
            base.PostOnLoadAllResCompleted();
        }
        
        /// <summary>
        /// Takes the controller from index 0 of m_uiCtrlArray, matching the single description
        /// built in the constructor. If the array is empty or the cast fails, no tab listeners are
        /// bound.
        /// </summary>
        private void AutomationInitUIControllers()
        {
            if (m_uiCtrlArray.Length >= 1)
            {
                m_blackMarketManagerUIController = m_uiCtrlArray[0] as BlackMarketManagerUIController;
            }

            if (m_blackMarketManagerUIController != null)
            {
                m_blackMarketManagerUIController.SetButtonClickListener("ResourcesShopButton", OnResourcesShopButtonClick);
                // The button named FunctionalItemsButton opens IrShop.
                m_blackMarketManagerUIController.SetButtonClickListener("FunctionalItemsButton", OnIrShopButtonClick);
                m_blackMarketManagerUIController.SetButtonClickListener("RechargeButton", OnRechargeButtonClick);
                m_blackMarketManagerUIController.SetButtonClickListener("WeeklyGiftPackButton", OnWeeklyGiftPackButtonClick);
                m_blackMarketManagerUIController.SetButtonClickListener("GiftPackageButton", OnSpecialGiftPackageButtonClick);
                m_blackMarketManagerUIController.SetButtonClickListener("MonthCardButton", OnMonthCardButtonClick);
                // Back stops this task and returns to the previous one only when the task was
                // started with a return intent.
                m_blackMarketManagerUIController.SetButtonClickListener("BackButton", OnBackButtonClick);
            }
        }

        /// <summary>
        /// Builds one serial process. First every sub-task panel is hidden immediately; then a
        /// parallel step shows the current mode's panel and, on the first pipeline or a resume, the
        /// main controller. Panels are swapped only when the CategoryTypeChanged bit is marked,
        /// while money and header refreshes run on every update.
        /// </summary>
        protected override void UpdateView()
        {
            // The special gift button is enabled only while the player has at least one special
            // gift package, and its click handler checks the same condition again.
            UpdateSpecailGiftPackage();
            m_blackMarketManagerUIController.SetAvailableList(m_modeDefine);
            CommonUIStateEffectProcess commonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            CommonUIStateEffectProcess parallelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);

            // The bit is set by OnStart, OnResume and a successful SwitchToUIMode. Without it, the
            // panels stay as they are.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CategoryTypeChanged))
            {
                commonUIStateEffectProcess.AddChild(GetHideAllSubTaskImmediateUIProcess());

                // Example: after switching to Recharge, the hide step runs for all seven panels,
                // and only the recharge show process is added to the parallel step.
                switch (m_currMode)
                {
                    case "MonthCard":
                        parallelProcess.AddChild(GetMonthCardPanelShowOrHideProcess(true, false));
                        break;
                    case "GiftPackage":
                        parallelProcess.AddChild(GetSpecailGiftPackagePanelShowOrHideProcess(true, false));
                        break;
                    case "WeeklyGiftPackage":
                        parallelProcess.AddChild(GetWeeklyGiftPackagePanelShowOrHideProcess(true, false));
                        break;
                    case "DailyGiftPackage":
                        parallelProcess.AddChild(GetDailyGiftPackagePanelShowOrHideProcess(true, false));
                        break;
                    case "Recharge":
                        parallelProcess.AddChild(GetRechargeItemShopPanelShowOrHideProcess(true, false));
                        break;
                    case "IrShop":
                        parallelProcess.AddChild(GetIrShopPanelShowOrHideProcess(true, false));
                        break;
                    case "ResourceShop":
                        parallelProcess.AddChild(GetResourceShopPanelShowOrHideProcess(true, false));
                        break;
                }

                // The tab highlight follows the current mode within the registered list.
                m_blackMarketManagerUIController.SelectByMode(m_currMode, m_modeDefine);
            }
            
            // The main controller is animated in only on the first pipeline or on a resume, never
            // on a mode switch.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                parallelProcess.AddChild(m_blackMarketManagerUIController.GetShowOrHideUIProcess(isShow: true));
            }
            // The parallel step is added after the hide step, so the serial parent hides
            // everything before anything is shown.
            commonUIStateEffectProcess.AddChild(parallelProcess);

            // The true argument is the one named isResetTreeStatusBeforePlay in
            // OnPauseBlackMarketManagerUITask.
            PlayUIProcess(commonUIStateEffectProcess, true);
            // Money values are read from the player context on every update, after the process has
            // started.
            UpdateMoney();
            m_blackMarketManagerUIController.UpdateBlackMarkManager();
        }

        /// <summary>
        /// Chooses which currencies the header shows and fills four amounts: bind, trade and real
        /// money, plus guild trade money. The guild amount can be non-zero only in the ResourceShop
        /// guild category.
        /// </summary>
        void UpdateMoney()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // In ResourceShop mode this reads m_resourceShopUITask.ResourceShopCategory, so the
            // ResourceShop sub-task must already be prepared.
            if(m_currMode == "ResourceShop")
            {
                //ResourceShop
                m_blackMarketManagerUIController.UpdateMoneyType(m_currMode, m_resourceShopUITask.ResourceShopCategory);
                if (m_resourceShopUITask.ResourceShopCategory == ResourceShopItemCategory.ResourceShopItemCategory_GuildShop)
                {
                    LogicBlockGuildClient guildCtx = playerCtx.GetLBGuild();
                    // Guild currency may be null, in which case the guild amount is shown as 0.
                    GuildCurrencyInfo guildCurrency = guildCtx.GetGuildCurrency();
                    m_blackMarketManagerUIController.UpdateMoney(
                        playerCtx.GetLBCharacter().GetBindMoney(), playerCtx.GetLBCharacter().GetTradeMoney(),
                        playerCtx.GetLBCharacter().GetRealMoney(), guildCurrency == null ? 0 : guildCurrency.m_tradeMoney);
                }
                else
                {
                    m_blackMarketManagerUIController.UpdateMoney(
                        playerCtx.GetLBCharacter().GetBindMoney(), playerCtx.GetLBCharacter().GetTradeMoney(),
                        playerCtx.GetLBCharacter().GetRealMoney(), 0);
                }
            }
            else
            {
                // Outside ResourceShop the PersonalShop category is always passed, so the header's
                // money type depends only on the mode.
                m_blackMarketManagerUIController.UpdateMoneyType(m_currMode, ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop);
                m_blackMarketManagerUIController.UpdateMoney(
                    playerCtx.GetLBCharacter().GetBindMoney(), playerCtx.GetLBCharacter().GetTradeMoney(),
                    playerCtx.GetLBCharacter().GetRealMoney(), 0);
            }
        }

        void UpdateSpecailGiftPackage()
        {
            m_blackMarketManagerUIController.EnableSpecialGiftPackageButton(HaveAnySpecailGiftPackage());
        }

        protected override void PostUpdateView()
        {
        }

        #endregion

        #region UI Event Function
        /// <summary>
        /// Hands this task's current intent to the requesting sub-task through its callback; a null
        /// callback is ignored.
        /// </summary>
        protected void OnRequestSwitchTask(Action<UIIntent> onRequstEndAction)
        {
            if (onRequstEndAction != null)
            {
                onRequstEndAction(m_currIntent);
            }
        }

        /// <summary>
        /// With ignoreCloseAnimation set, the task pauses at once. Otherwise every sub-task panel
        /// is hidden immediately first, and the pause and onPauseEnd run in the process's end
        /// callback. In both branches onPauseEnd runs after Pause.
        /// </summary>
        protected void OnPauseBlackMarketManagerUITask(Action onPauseEnd, bool ignoreCloseAnimation = false)
        {
            if (ignoreCloseAnimation)
            {
                Pause();
                if (onPauseEnd != null)
                {
                    onPauseEnd();
                } 
            }
            else
            {
                PlayUIProcess(GetHideAllSubTaskImmediateUIProcess(), isResetTreeStatusBeforePlay: true,
                    onUIStateChangeEffectPlayEnd: (process, b) =>
                    {
                        Pause();
                        if (onPauseEnd != null)
                        {
                            onPauseEnd();
                        }
                    });
            }
        }

        protected void OnRequestRefreshMoneyInfo()
        {
            // A call before InitAllUIControllers finds the controller null and returns without
            // work.
            if (m_blackMarketManagerUIController == null)
            {
                return;
            }
            UpdateMoney();
            // The rest of the header is refreshed as well only in MonthCard mode; in other modes
            // only the money is updated.
            if (m_currMode == "MonthCard")
            {
                m_blackMarketManagerUIController.UpdateBlackMarkManager();
            }
        }
        
        private void OnResourcesShopButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("ResourceShop");
        }
        private void OnRechargeButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("Recharge");
        }
        private void OnWeeklyGiftPackButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("WeeklyGiftPackage");
        }
        private void OnSpecialGiftPackageButtonClick(UIControllerBase controllerBase)
        {
            // Rechecks for special gift packages at click time; if there are none, a tip is shown
            // instead of switching to GiftPackage.
            if (!HaveAnySpecailGiftPackage())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BlackMarketHasNoVaildSpecialGiftPackage);
                return;
            }
            SwitchToUIMode("GiftPackage");
        }
        private void OnMonthCardButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("MonthCard");
        }
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            // Stop runs first, and it stops all sub-tasks as well.
            Stop();
            UIIntentReturnable returnableIntent = CurrentIntent as UIIntentReturnable;
            if (returnableIntent != null)
            {
                UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
            }
        }
        private void OnDailyGiftPackButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("DailyGiftPackage");
        }
        private void OnIrShopButtonClick(UIControllerBase controllerBase)
        {
            SwitchToUIMode("IrShop");
        }

        /// <summary>
        /// Adding Ir money opens the Recharge mode.
        /// </summary>
        private void OnIrMoneyAddButtonClick(UIControllerBase ctrl)
        {
            SwitchToUIMode("Recharge");
        }
        private void OnGuildTradeMoneyAddButtonClick(UIControllerBase ctrl)
        {
            // Adding guild trade money opens the WeeklyGiftPackage mode.
            SwitchToUIMode("WeeklyGiftPackage");
        }
        private void OnPersonalTradeMoneyAddButtonClick(UIControllerBase ctrl)
        {
            // The category and item type travel as ints through SwitchToUIMode. The 1 here becomes
            // enum value 1 in PrepareStartResourceShop, which accepts 1 to 6.
            SwitchToUIMode("ResourceShop", (int)ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop, 1);
        }
        private void OnBindMoneyAddButtonClick(UIControllerBase ctrl)
        {
            // Same as the personal trade button, but it preselects the Material item type.
            SwitchToUIMode("ResourceShop", (int)ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop, (int)BlackMarketShopItemType.BlackMarketShopItemType_Material);
        }
        #endregion

        #region PipeLine

        //PipeLine
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            // Tests whether the given bit is marked in the current pipeline context. It needs
            // m_currPipeLineCtx, which is set in OnStart.
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            // Adds the bit to the current context. Callers set it before the pipeline they want to
            // affect starts, as SwitchToUIMode does.
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        #endregion

        #region SubTask Common Function

        //Prepare
        protected void PrepareDataForCurMode(UIIntent intent, string mode, Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            // Reset to null so OnPrepareDataEnd treats the mode's prepare as pending until the
            // sub-task's callback writes its result. An unknown mode starts no sub-task and leaves
            // the flag null, so onPrepareEnd is not called for it.
            m_isPrepareDataSuccessForCurMode = null;
            switch (mode)
            {
                case "MonthCard":
                    PrepareDataForMonthCard(onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "GiftPackage":
                    PrepareStartSpecialGiftPackage(onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "WeeklyGiftPackage":
                    PrepareStartWeelyGiftPackage(onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "DailyGiftPackage":
                    PrepareStartDailyGiftPackage(onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "Recharge":
                    PrepareStartRechargeItemShop(onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "IrShop":
                    PrepareStartIrShop(intent, onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
                case "ResourceShop":
                    PrepareStartResourceShop(intent, onPrepareEnd, onPipelineEnd, needRedirect);
                    break;
            }
        }

        /// <summary>
        /// Requests shared recharge data by mode. Both shop modes request the SDK goods list and
        /// then the gift package list; MonthCard and Recharge request only the gift package list;
        /// other modes request nothing.
        /// </summary>
        protected void PrepareForCommonData(string mode, Action<bool> onEnd)
        {
            if (mode == "ResourceShop" || mode == "IrShop")
            {
                LogicBlockClientSdkInterface logicBlcokClientSdkInterface = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSdkInterface();
                logicBlcokClientSdkInterface.RequestSdkRechargeGoodsInfoList((bool ret) =>
                {
                    BlackMarkUIHelper.SendRechargeGiftPackageListReq((bool lret) =>
                     {
                         // The flag is set to true inside the innermost callback, so the
                         // common-data half completes once both chained requests have called back.
                         m_isPrepareSuccessForCommonData = true;
                         OnPrepareDataEnd(onEnd);
                     });
                });
            }
            else if (mode == "MonthCard" || mode == "Recharge")
            {
                BlackMarkUIHelper.SendRechargeGiftPackageListReq((bool lret) =>
                {
                    m_isPrepareSuccessForCommonData = true;
                    OnPrepareDataEnd(onEnd);
                });
            }
            else
            {
                // Completes synchronously, inside PrepareForStartOrResume and before
                // PrepareDataForCurMode is called.
                m_isPrepareSuccessForCommonData = true;
                OnPrepareDataEnd(onEnd);
            }
        }

        /// <summary>
        /// Fires onPrepareEnd only when both halves have reported, passing true only if both
        /// succeeded. Example: common data true and mode prepare false gives false. Both halves end
        /// here, so whichever finishes second triggers the callback.
        /// </summary>
        protected void OnPrepareDataEnd(Action<bool> onPrepareEnd)
        {
            if (m_isPrepareSuccessForCommonData != null
                && m_isPrepareDataSuccessForCurMode != null)
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(m_isPrepareSuccessForCommonData.Value
                                 && m_isPrepareDataSuccessForCurMode.Value);
                }
            }
        }

        #region Update Mode
        /// <summary>
        /// Switches the visible mode without leaving the task. It ignores calls during a running
        /// pipeline, calls for unregistered modes, and calls for the current mode when no category
        /// or item type is given; -1 means not given for both ints.
        /// </summary>
        private void SwitchToUIMode(string mode, int category = -1, int defaultItemType = -1)
        {
            if (m_currPipeLineCtx.m_isRuning)
            {
                return;
            }
            if (!m_modeDefine.Contains(mode))
            {
                return;
            }
            // Example: clicking the ResourceShop tab while already in ResourceShop returns here.
            // The personal trade money button still proceeds, because it passes a category and an
            // item type.
            if (m_currMode == mode && category == -1 && defaultItemType == -1)
            {
                return;
            }

            UIIntentCustom uiIntent = m_currIntent as UIIntentCustom;
            // The target mode and the parameters below are written into the intent before the
            // prepare, and PrepareStartResourceShop reads them from this same intent object.
            uiIntent.TargetMode = mode;

            if (category != -1)
            {
                // The int is cast back to ResourceShopItemCategory before it is stored, because
                // PrepareStartResourceShop casts the stored value to that enum.
                uiIntent.SetParam(ParamKeyResourceShopCategroy, (ResourceShopItemCategory)category);
            }

            if (defaultItemType != -1)
            {
                uiIntent.SetParam(ParamKeyResourceShopDefaultItemType, defaultItemType);
            }

            // With needRedirect false, no load-complete callback is passed. The new panel is shown
            // by the update pipeline started from onPipelineEnd.
            PrepareDataForCurMode(m_currIntent, mode, (bool res) =>
            {
                if (!res)
                {
                    // A failed prepare is only logged here.
                    Debug.LogError("SwitchToUIMode: prepareEnd");
                }
            }, (bool res) =>
            {
                if (res)
                {
                    m_currIntent.TargetMode = mode;
                    // The category bit makes the following UpdateView hide all panels and show the
                    // new mode's panel.
                    EnablePipelineStateMask(PipeLineStateMaskType.CategoryTypeChanged);
                    StartUpdatePipeLine(uiIntent, false, needStopChildOnResume: true);
                }
            }, false);
        }
        #endregion
        
        /// <summary>
        /// Hides all seven panels at once with isImmediate set to true. It is used before a mode's
        /// panel is shown and before a pause with animation.
        /// </summary>
        protected UIProcess GetHideAllSubTaskImmediateUIProcess()
        {
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
            // A sub-task that was never prepared contributes null here.
            customUIProcess.AddChild(GetResourceShopPanelShowOrHideProcess(false, isImmediate: true));
            
            customUIProcess.AddChild(GetWeeklyGiftPackagePanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetSpecailGiftPackagePanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetDailyGiftPackagePanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetRechargeItemShopPanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetMonthCardPanelShowOrHideProcess(false, true));
            customUIProcess.AddChild(GetIrShopPanelShowOrHideProcess(false, true));
            return customUIProcess;
        }

        #endregion

        #region SpecailGiftPackage
        /// <summary>
        /// True when the recharge gift package block lists at least one special package. It is read
        /// fresh on every UpdateView and on every GiftPackage click.
        /// </summary>
        protected bool HaveAnySpecailGiftPackage()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockRechargeGiftPackageClient lbRechargeGiftPackage = playerCtx.GetLBRechargeGiftPackage() as LogicBlockRechargeGiftPackageClient;
            return lbRechargeGiftPackage.GetSpecialRechargeGiftPackageList()
                .Count > 0;
        }
        #endregion

        //SubTask
        #region ResourceShop

        protected void PrepareStartResourceShop(UIIntent intent, Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            // Reads the ResourceShop parameters from the intent, resets each one, and starts the
            // ResourceShop sub-task's prepare with them. On success it looks up the running
            // sub-task once and subscribes to its three events.
            if (needRedirect)
            {
                loadCompeleteCallback = OnBlackMarkResourceShipResLoadComplete;
            }

            ResourceShopItemCategory category = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;
            UIIntentCustom uiIntentCustom = intent as UIIntentCustom;
            // A stored category is clamped to the range PersonalShop to GuildShop; anything
            // outside that range falls back to PersonalShop.
            if (uiIntentCustom.TryGetParam(ParamKeyResourceShopCategroy, out var tempValue))
            {
                category = (ResourceShopItemCategory) tempValue;
                if (category < ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop
                    || category > ResourceShopItemCategory.ResourceShopItemCategory_GuildShop)
                {
                    category = ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop;
                }
                // The stored category is reset to PersonalShop after it is read, so a later
                // prepare from this intent without a new category opens the personal shop.
                uiIntentCustom.SetParam(ParamKeyResourceShopCategroy, ResourceShopItemCategory.ResourceShopItemCategory_PersonalShop);
            }

            // The default item is used once and cleared to null after it is read.
            ILBItem item = uiIntentCustom.GetClassParam<ILBItem>(ParamKeyResourceShopDefaultItem);
            if (item != null)
            {
                uiIntentCustom.SetParam(ParamKeyResourceShopDefaultItem, null);
            }
            
            // The item type is reset to 0 after it is read. A 0, or any value outside 1 to 6,
            // leaves BlackMarketShopItemType_Max below.
            int pointType = uiIntentCustom.GetStructParam<int>(ParamKeyResourceShopDefaultItemType);
            if (pointType != 0)
            {
                uiIntentCustom.SetParam(ParamKeyResourceShopDefaultItemType, 0);
            }

            BlackMarketShopItemType blackMarketShopItemType = BlackMarketShopItemType.BlackMarketShopItemType_Max;
            if (pointType > 0 && pointType < 7)
            {
                blackMarketShopItemType = (BlackMarketShopItemType)((pointType & 0xffffffff));
            }
            // The sub-task receives loadCompeleteCallback only when needRedirect is true;
            // otherwise it receives null.
            BlackMarketResourceShopUITask.StartTaskWithPrepare(category,
                (bool res) =>
                {
                    // The sub-task's prepare result becomes the current-mode half checked by
                    // OnPrepareDataEnd.
                    m_isPrepareDataSuccessForCurMode = res;
                    if (m_isPrepareDataSuccessForCurMode.Value)
                    {
                        // Looked up by type name only while the field is null, so handlers are
                        // added once per field lifetime until OnStop clears it.
                        if (m_resourceShopUITask == null)
                        {
                            //find subTask if started
                            m_resourceShopUITask = UIManager.Instance.FindUITaskWithName(
                                typeof(BlackMarketResourceShopUITask).Name) as BlackMarketResourceShopUITask;

                            m_resourceShopUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                            m_resourceShopUITask.EventOnRequestBlackMarketManagerUIPause +=
                                OnPauseBlackMarketManagerUITask;
                            m_resourceShopUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                        }
                    }

                    // Reached on failure too, so a failed prepare still goes through
                    // OnPrepareDataEnd.
                    OnPrepareDataEnd(onPrepareEnd);
                }, loadCompeleteCallback, onPipelineEnd, item, blackMarketShopItemType);
        }

        /// <summary>
        /// Sets the flag, then completes this task's resource load if the base resources are also
        /// ready.
        /// </summary>
        protected void OnBlackMarkResourceShipResLoadComplete()
        {
            m_isBlackMarketResourceShopResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Wraps the sub-task's show or hide call in a parallel executor process and passes onEnd
        /// through, so the process ends when the sub-task reports. Returns null if ResourceShop was
        /// never prepared.
        /// </summary>
        protected UIProcess GetResourceShopPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_resourceShopUITask == null)
            {
                return null;
            }

            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_resourceShopUITask.ShowBlackMarkResourceShop(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_resourceShopUITask.HideBlackMarkResourceShop(isImmediate, onEnd); };
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
        }
        #endregion
        #region IrShop

        /// <summary>
        /// IrShop version of the shop prepare. Only the category is read from the intent, and
        /// CatalystItem is both the default and the value written back.
        /// </summary>
        protected void PrepareStartIrShop(UIIntent intent, Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnBlackMarkIrShipResLoadComplete;
            }
            
            ResourceShopItemCategory category = ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem;
            UIIntentCustom uiIntentCustom = intent as UIIntentCustom;
            if (uiIntentCustom != null)
            {
                category = uiIntentCustom.GetStructParam<ResourceShopItemCategory>(ParamKeyResourceShopCategroy);
                // Values below CatalystItem, or equal to Max, become CatalystItem.
                if (category < ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem ||
                    category == ResourceShopItemCategory.ResourceShopItemCategory_Max)
                {
                    category = ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem;
                }

                // Written back as CatalystItem after reading, so the next IrShop prepare from this
                // intent starts there unless a new category is set.
                uiIntentCustom.SetParam(ParamKeyResourceShopCategroy,
                    ResourceShopItemCategory.ResourceShopItemCategory_CatalystItem);
            }
            // Unlike the ResourceShop prepare, no default item and no item type is passed.
            BlackMarketIrShopUITask.StartTaskWithPrepare(category,
                (bool res) =>
                {
                    m_isPrepareDataSuccessForCurMode = res;
                    if (m_isPrepareDataSuccessForCurMode.Value)
                    {
                        if (m_irShopUITask == null)
                        {
                            //find subTask if started
                            m_irShopUITask = UIManager.Instance.FindUITaskWithName(
                                typeof(BlackMarketIrShopUITask).Name) as BlackMarketIrShopUITask;

                            m_irShopUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                            m_irShopUITask.EventOnRequestBlackMarketManagerUIPause += OnPauseBlackMarketManagerUITask;
                            m_irShopUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                        }
                    }

                    OnPrepareDataEnd(onPrepareEnd);
                }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Same completion check as the other load callbacks, for the IrShop flag.
        /// </summary>
        protected void OnBlackMarkIrShipResLoadComplete()
        {
            m_isBlackMarketIrShopResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// The IrShop panel uses the sub-task's ShowBlackMarkResourceShop and
        /// HideBlackMarkResourceShop calls. Returns null if IrShop was never prepared.
        /// </summary>
        protected UIProcess GetIrShopPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_irShopUITask == null)
            {
                return null;
            }

            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_irShopUITask.ShowBlackMarkResourceShop(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_irShopUITask.HideBlackMarkResourceShop(isImmediate, onEnd); };
            }

            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
        }
        #endregion
        #region MonthCard

        /// <summary>
        /// Prepares the MonthCard sub-task. On success its three events are hooked once, and
        /// OnPrepareDataEnd is reached whatever the result.
        /// </summary>
        protected void PrepareDataForMonthCard(Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnMonthCardPanelResLoadComplete;
            }
            MonthCardUITask.StartTaskWithPrepare((bool res) =>
            {
                m_isPrepareDataSuccessForCurMode = res;
                if (m_isPrepareDataSuccessForCurMode.Value)
                {
                    if (m_monthCardUITask == null)
                    {
                        m_monthCardUITask = UIManager.Instance.FindUITaskWithName(
                            typeof(MonthCardUITask).Name) as MonthCardUITask;

                        m_monthCardUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                        m_monthCardUITask.EventOnRequestBlackMarketManagerUIPause += OnPauseBlackMarketManagerUITask;
                        m_monthCardUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                    }
                }
                OnPrepareDataEnd(onPrepareEnd);
            }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Marks the MonthCard load, then finishes this task's load if everything else is ready.
        /// </summary>
        protected void OnMonthCardPanelResLoadComplete()
        {
            m_isMonthCardResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Returns null while MonthCard is unprepared; otherwise returns a parallel executor
        /// process around ShowMonthCardPanel or HideMonthCardPanel.
        /// </summary>
        protected UIProcess GetMonthCardPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_monthCardUITask == null)
            {
                return null;
            }
            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_monthCardUITask.ShowMonthCardPanel(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_monthCardUITask.HideMonthCardPanel(isImmediate, onEnd); };
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
        }
        #endregion

        # region WeelyGiftPackage
        /// <summary>
        /// Prepares the weekly gift package sub-task with the same pattern as MonthCard: the load
        /// callback only when redirecting, and the lookup and three subscriptions only on the first
        /// success.
        /// </summary>
        protected void PrepareStartWeelyGiftPackage(Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnWeelyGiftPackageResLoadComplete;
            }
            WeelyGiftPackageUITask.StartTaskWithPrepare((bool res) =>
            {
                m_isPrepareDataSuccessForCurMode = res;
                if (m_isPrepareDataSuccessForCurMode.Value)
                {
                    if (m_weeklyGiftPackageUITask == null)
                    {
                        //find subTask if started
                        m_weeklyGiftPackageUITask = UIManager.Instance.FindUITaskWithName(
                            typeof(WeelyGiftPackageUITask).Name) as WeelyGiftPackageUITask;

                        m_weeklyGiftPackageUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                        m_weeklyGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause += OnPauseBlackMarketManagerUITask;
                        m_weeklyGiftPackageUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                    }
                }

                OnPrepareDataEnd(onPrepareEnd);
            }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Marks the weekly gift package load and finishes this task's load if the base resources
        /// are ready.
        /// </summary>
        protected void OnWeelyGiftPackageResLoadComplete()
        {
            m_isWeelyGiftPackageResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Returns null until the weekly sub-task is prepared; otherwise wraps its show or hide
        /// call.
        /// </summary>
        protected UIProcess GetWeeklyGiftPackagePanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_weeklyGiftPackageUITask == null)
            {
                return null;
            }
            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_weeklyGiftPackageUITask.ShowWeeklyGiftPackage(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_weeklyGiftPackageUITask.HideWeeklyGiftPackage(isImmediate, onEnd); };
            }
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
            return customUIProcess;
        }

        #endregion

        # region DailyGiftPackage
        /// <summary>
        /// Prepares the daily gift package sub-task with the same pattern as the other gift package
        /// modes.
        /// </summary>
        protected void PrepareStartDailyGiftPackage(Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnDailyGiftPackageResLoadComplete;
            }
            DailyGiftPackageUITask.StartTaskWithPrepare((bool res) =>
            {
                m_isPrepareDataSuccessForCurMode = res;
                if (m_isPrepareDataSuccessForCurMode.Value)
                {
                    if (m_dailyGiftPackageUITask == null)
                    {
                        //find subTask if started
                        m_dailyGiftPackageUITask = UIManager.Instance.FindUITaskWithName(
                            typeof(DailyGiftPackageUITask).Name) as DailyGiftPackageUITask;
                        m_dailyGiftPackageUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                        m_dailyGiftPackageUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                        m_dailyGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause += OnPauseBlackMarketManagerUITask;
                    }
                }

                OnPrepareDataEnd(onPrepareEnd);
            }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Marks the daily gift package load and finishes this task's load if the base resources
        /// are ready.
        /// </summary>
        protected void OnDailyGiftPackageResLoadComplete()
        {
            m_isDailyGiftPackageResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// The daily panel is driven by the daily sub-task's ShowWeeklyGiftPackage and
        /// HideWeeklyGiftPackage methods. Returns null while that sub-task is unprepared.
        /// </summary>
        protected UIProcess GetDailyGiftPackagePanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_dailyGiftPackageUITask == null)
            {
                return null;
            }
            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_dailyGiftPackageUITask.ShowWeeklyGiftPackage(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_dailyGiftPackageUITask.HideWeeklyGiftPackage(isImmediate, onEnd); };
            }
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
            return customUIProcess;
        }
        #endregion

        #region SpecailGiftPackage
        /// <summary>
        /// Prepares the special gift package sub-task that backs the GiftPackage mode.
        /// </summary>
        protected void PrepareStartSpecialGiftPackage(Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnSpecailGiftPackageResLoadComplete;
            }
            SpecialGiftPackageUITask.StartTaskWithPrepare((bool res) =>
            {
                m_isPrepareDataSuccessForCurMode = res;
                if (m_isPrepareDataSuccessForCurMode.Value)
                {
                    if (m_specialGiftPackageUITask == null)
                    {
                        //find subTask if started
                        m_specialGiftPackageUITask = UIManager.Instance.FindUITaskWithName(
                            typeof(SpecialGiftPackageUITask).Name) as SpecialGiftPackageUITask;
                        m_specialGiftPackageUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                        m_specialGiftPackageUITask.EventOnRequestSwitchTask += OnRequestSwitchTask;
                        m_specialGiftPackageUITask.EventOnRequestBlackMarketManagerUIPause += OnPauseBlackMarketManagerUITask;
                    }
                }

                OnPrepareDataEnd(onPrepareEnd);
            }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Marks the GiftPackage load and finishes this task's load if the base resources are
        /// ready.
        /// </summary>
        protected void OnSpecailGiftPackageResLoadComplete()
        {
            m_isSpecialGiftPackageResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Returns null until the special gift package sub-task is prepared; otherwise wraps its
        /// show or hide call.
        /// </summary>
        protected UIProcess GetSpecailGiftPackagePanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_specialGiftPackageUITask == null)
            {
                return null;
            }
            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_specialGiftPackageUITask.ShowSpecailGiftPackage(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_specialGiftPackageUITask.HideSpecialGiftPackage(isImmediate, onEnd); };
            }
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
            return customUIProcess;
        }

        #endregion

        #region Recharge
        /// <summary>
        /// Prepares the Recharge sub-task. From that sub-task, this task handles only money refresh
        /// requests.
        /// </summary>
        protected void PrepareStartRechargeItemShop(Action<bool> onPrepareEnd, Action<bool> onPipelineEnd, bool needRedirect)
        {
            //Prepare
            Action loadCompeleteCallback = null;
            if (needRedirect)
            {
                loadCompeleteCallback = OnRechargeItemShopResLoadComplete;
            }
            RechargeItemShopUITask.StartTaskWithPrepare((bool res) =>
            {
                m_isPrepareDataSuccessForCurMode = res;
                if (m_isPrepareDataSuccessForCurMode.Value)
                {
                    if (m_rechargeItemShopUITask == null)
                    {
                        //find subTask if started
                        m_rechargeItemShopUITask = UIManager.Instance.FindUITaskWithName(
                            typeof(RechargeItemShopUITask).Name) as RechargeItemShopUITask;

                        // The only handler added for the recharge sub-task, which matches the
                        // single removal in OnStop.
                        m_rechargeItemShopUITask.EventOnRequestRefreshMoneyInfo += OnRequestRefreshMoneyInfo;
                    }
                }

                OnPrepareDataEnd(onPrepareEnd);
            }, loadCompeleteCallback, onPipelineEnd);
        }

        /// <summary>
        /// Marks the Recharge load and finishes this task's load if the base resources are ready.
        /// </summary>
        protected void OnRechargeItemShopResLoadComplete()
        {
            m_isRechargeItemShopResLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Returns null until the Recharge sub-task is prepared; otherwise wraps
        /// ShowRechargeItemShop or HideRechargeItemShop.
        /// </summary>
        protected UIProcess GetRechargeItemShopPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (m_rechargeItemShopUITask == null)
            {
                return null;
            }
            CustomUIProcess.UIProcessExecutor executor = null;
            if (isShow)
            {
                executor = (onEnd) => { m_rechargeItemShopUITask.ShowRechargeItemShop(isImmediate, onEnd); };
            }
            else
            {
                executor = (onEnd) => { m_rechargeItemShopUITask.HideRechargeItemShop(isImmediate, onEnd); };
            }

            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, executor);
            return customUIProcess;
        }
        #endregion

        /// <summary>
        /// Returns the layer array built in the constructor.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        /// <summary>
        /// Returns the controller array built in the constructor, whose single entry becomes index
        /// 0 of m_uiCtrlArray.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}

/*
 * Drives the mothership redeploy window: destination details, a countdown with a progress bar
 * while the redeploy charges, and an accelerate panel with speed-up item slots and an
 * instant-finish cost. Once field binding completes, the accelerate item slots are built and every
 * button is hooked. Callers then pass an MSRedeployInfo through SetToBaseRedeployUI and/or
 * SetToAccelerateRedeployUI. That info is stored and read again by Update on every frame to
 * refresh the countdown, the panel states and the cost text. Button and item clicks only raise
 * events for subscribers to act on, and Clear removes every subscriber.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns no redeploy logic of its own: it renders the redeploy info it is given and forwards
    /// user input through the events below.
    /// </summary>
    public class BaseRedeployUIController : UIControllerBase
    {
        #region 事件

        /// <summary>
        /// Raised by the close button; none of these events is raised when it has no subscriber,
        /// and all are set to null by Clear.
        /// </summary>
        public event Action EventOnCloseButtonClick;

        public event Action EventOnStopRedeployButtonClick;

        public event Action EventOnFinishRedeployButtonClick;

        public event Action EventOnCancelRedeployButtonClick;
        #endregion

        #region 成员变量

        /// <summary>
        /// Stored by both SetTo… methods and read by both per-frame ticks; one of the SetTo…
        /// methods must be called before Update reads it.
        /// </summary>
        private MSRedeployInfo m_redeployInfo;

        #region 通用

        /// <summary>
        /// Plays the "Show" and "Close" states used by GetShowWindowProcess and
        /// GetCloseWindowProcess.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl = null;



        [AutoBind("./Panel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton = null;
        #endregion

        #region 基础

        /// <summary>
        /// Switched between "Preparing" and "Complete" by SetRedeployPreparedCtrlState.
        /// </summary>
        [AutoBind("./Panel/Redeploy/PreparePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_redeployPreparedStateCtrl = null;
     
        [AutoBind("./Panel/Redeploy/PreparePanel/InProgress/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_stopRedeployButton = null;

        [AutoBind("./Panel/Redeploy/PreparePanel/Complete/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_finishRedeployButton = null;

        [AutoBind("./Panel/Redeploy/PreparePanel/Complete/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelRedeployButton = null;



        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/StarfieldsNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_starfieldsNameText = null;
        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemNameText = null;
        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/StationNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_stationNameText = null;
        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/SafeValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_securityLevelText = null;
        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/FactionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_factionNameText = null;
        [AutoBind("./Panel/Redeploy/DestinationInfoGroup/DistanceValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_distanceValueText = null;

        /// <summary>
        /// Shows the remaining charge time; it reads zero once the end time has passed.
        /// </summary>
        [AutoBind("./Panel/Redeploy/PreparePanel/InProgress/RedeployPrepareGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_redeployRemainingTimeTextForBaseUI = null;
        /// <summary>
        /// Its fillAmount is the fraction of the original charge duration already elapsed; see
        /// SetRedeployTimeInfoForBaseUI.
        /// </summary>
        [AutoBind("./Panel/Redeploy/PreparePanel/ProgressBar/ProgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_redeployProgressBarImageForBaseUI = null;

        private const string m_deployUIStateNormal = "Redeploy";
        private const string m_deployUIStateAccelerate = "Accelerate";

        #endregion 

        #region 加速



        /// <summary>
        /// Each direct child is one speed-up slot; its child index becomes the slot index, which
        /// selects the item id in GetSpeedUpItemIdWithIndex.
        /// </summary>
        [AutoBind("./Panel/Accelerate/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_accelerateItemGroup = null;
        /// <summary>
        /// One entry per slot child in child order, and null where a child has no state controller;
        /// SetRedeployPreparedCtrlState skips those nulls.
        /// </summary>
        private List<CommonUIStateController> m_itemGroupStateCtrlList = new List<CommonUIStateController>();



        /// <summary>
        /// The icon controller and the duration text of each slot, filled in
        /// OnBindFieldCompleted_AccelerateUI, so index i in both lists refers to the same slot.
        /// </summary>
        private List<CommonItemIconUIController> m_speedupItemCtrlList = new List<CommonItemIconUIController>();
        private List<Text> m_speedupValueTextList = new List<Text>();

        /// <summary>
        /// Carries the clicked slot's index, not the item id.
        /// </summary>
        public event Action<int> EventOnSpeedUpItemClick;



        [AutoBind("./Panel/Accelerate/FinishImmediatelyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_finishRedeployButtonByMoney = null;

        public event Action EventOnFinishRedeployByMoneyButtonClick;

        /// <summary>
        /// Written by two paths: the cost passed to SetToAccelerateRedeployUI, and the recalculated
        /// cost while charging continues.
        /// </summary>
        [AutoBind("./Panel/Accelerate/FinishImmediatelyButton/Cost/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_finishRedeployCostMoneyText = null;
        #endregion

        #endregion



        #region 成员方法

        protected override void OnBindFiledsCompleted()
        {
            // The accelerate setup runs first because it fills m_itemGroupStateCtrlList, which the
            // state updates of the base UI go through.
            OnBindFieldCompleted_AccelerateUI();
            OnBindFiledsCompleted_BaseUI();

            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Only the event subscribers are dropped; the stored redeploy info and the built slots
        /// stay in place.
        /// </summary>
        public override void Clear()
        {
            EventOnCloseButtonClick = null;

            EventOnStopRedeployButtonClick = null;
            EventOnFinishRedeployButtonClick = null;
            EventOnCancelRedeployButtonClick = null;

            EventOnSpeedUpItemClick = null;
            EventOnFinishRedeployByMoneyButtonClick = null;
        }

        /// <summary>
        /// Fills the destination panel and then the countdown and state. resDict is not read here.
        /// </summary>
        public void SetToBaseRedeployUI(MSRedeployInfo redeployInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_redeployInfo = redeployInfo;

            // The starfield, solar system and station are all looked up by the destination ids in
            // redeployInfo.
            var starfield = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(redeployInfo.m_redeployDestSolarsystemId);
            m_starfieldsNameText.text = StarMapUIHelper.GetStarfieldName(starfield);

            var destSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(redeployInfo.m_redeployDestSolarsystemId);
            m_solarSystemNameText.text = StarMapUIHelper.GetSolarSystemName(destSolarSystemInfo);
            var destSpaceStationInfo = ConfigDataHelper.GDBDataLoader.GetGDBSpaceStationInfo(destSolarSystemInfo, redeployInfo.m_redeployDestStationId);
            m_stationNameText.text = CommonLogicUtil.GetSpaceStationName(destSolarSystemInfo, redeployInfo.m_redeployDestStationId);

            // The security level enum of the destination system is cast to an int and used as the
            // config id whose name string is shown.
            var securityLevelId = (int)destSolarSystemInfo.EditorChannelInfo.SecurityLevel;
            var configDataSecurityLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSecurityLevelInfo(securityLevelId);
            m_securityLevelText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSecurityLevelInfo.NameStrKey);

            var simpleSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(destSolarSystemInfo.Id);
            // The text is tinted with the security-level brush colour used on the star map for
            // this system.
            m_securityLevelText.color = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_SecurityLevel, simpleSolarSystemInfo);

            m_factionNameText.text = StarMapUIHelper.GetSolarSystemOccupyOwnerName(redeployInfo.m_redeployDestSolarsystemId);

            // Distance is counted in jumps from the solar system the mothership is in now to the
            // destination, then joined with the localized jump unit.
            var distance = PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId(), redeployInfo.m_redeployDestSolarsystemId);
            var distanceText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DistanceUnitJump);
            m_distanceValueText.text = distance.ToString() + distanceText;

            SetRedeployTimeInfoForBaseUI(redeployInfo.m_redeployStartTime, redeployInfo.m_redeployChargingEndTime, redeployInfo.m_redeployOriginalChargingEndTime);
            // Completion is strict: when the server time equals the charging end time, the
            // redeploy is still shown as preparing.
            var isCompleted = redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();
            SetRedeployPreparedCtrlState(isCompleted);
        }

        /// <summary>
        /// Cost and item slots are set for the accelerate panel; unlike the base setup, the
        /// destination text is left unchanged.
        /// </summary>
        public void SetToAccelerateRedeployUI(
            MSRedeployInfo redeployInfo,
            int realMoneyCost,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_redeployInfo = redeployInfo;
            SetRedeployTimeInfoForAccelerateUI(redeployInfo.m_redeployStartTime, redeployInfo.m_redeployChargingEndTime, redeployInfo.m_redeployOriginalChargingEndTime);

            SetRedeployCostMoneyInfoForAccelerateUI(realMoneyCost);
            // resDict serves as the sprite cache for the item icons and rank icons.
            SetSpeedUpItemInfo(resDict);
        }
        /// <summary>
        /// stateStartEvent runs at once and in sync, before the process is built, not when the
        /// state starts to play.
        /// </summary>
        public CommonUIStateEffectProcess GetShowWindowProcess(Action stateStartEvent = null)
        {
            if (stateStartEvent != null)
            {
                stateStartEvent();
            }
            var playingStateInfo = new UIPlayingEffectInfo(this.m_mainStateCtrl, "Show", false, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, playingStateInfo);
        }

        /// <summary>
        /// immediateHide is passed to the "Close" effect info as it is.
        /// </summary>
        public CommonUIStateEffectProcess GetCloseWindowProcess(bool immediateHide = false)
        {
            var playingStateInfo = new UIPlayingEffectInfo(this.m_mainStateCtrl, "Close", immediateHide, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, playingStateInfo);
        }

        /// <summary>
        /// Both ticks read m_redeployInfo on every frame, so they depend on the info stored by a
        /// SetTo… call.
        /// </summary>
        void Update()
        {
            TickForRedeployStateInfoForUI();
            TickForAccelerateInfoUI();
        }
        /// <summary>
        /// Both branches make the same calls; the panel state and the countdown are rewritten on
        /// every frame, whether or not charging has ended.
        /// </summary>
        private void TickForRedeployStateInfoForUI()
        {
            var isCompleted = m_redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();
            if (isCompleted == false)
            {
                SetRedeployPreparedCtrlState(isCompleted);
                SetRedeployTimeInfoForBaseUI(m_redeployInfo.m_redeployStartTime, m_redeployInfo.m_redeployChargingEndTime, m_redeployInfo.m_redeployOriginalChargingEndTime);
            }
            else
            {
                SetRedeployPreparedCtrlState(isCompleted);
                SetRedeployTimeInfoForBaseUI(m_redeployInfo.m_redeployStartTime, m_redeployInfo.m_redeployChargingEndTime, m_redeployInfo.m_redeployOriginalChargingEndTime);
            }
        }

        /// <summary>
        /// Uses an as-cast, so it yields null when the game's player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        #region 成员方法 基础

        private void OnBindFiledsCompleted_BaseUI()
        {
            // Listeners are registered by field name, so these strings must match the field names
            // above.
            SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            SetButtonClickListener("m_stopRedeployButton", OnStopRedeployButtonClick);
            SetButtonClickListener("m_finishRedeployButton", OnFinishRedeployButtonClick);
            SetButtonClickListener("m_cancelRedeployButton", OnCancelRedeployButtonClick);
        }
        /// <summary>
        /// Progress is 1 minus the remaining time over the original duration, so a shortened end
        /// time moves the bar forward. Example: start 0s, original end 100s, accelerated end 60s,
        /// now 30s: remaining 30s, so fill is 1 − 30/100 = 0.7.
        /// </summary>
        private void SetRedeployTimeInfoForBaseUI(DateTime startTime, DateTime endTime, DateTime originalEndTime)
        {
            var currTime = PlayerCtx.GetCurrServerTime();
            // Past the end time the remaining time is shown as zero and the bar is full, so the
            // else branch never sees a negative time span.
            if (currTime > endTime)
            {
                m_redeployRemainingTimeTextForBaseUI.text = StringFormatUtil.GetStringFromTimeSecond(0);
                m_redeployProgressBarImageForBaseUI.fillAmount = 1f;
            }
            else
            {
                var timeSpan = endTime - currTime;
                m_redeployRemainingTimeTextForBaseUI.text = StringFormatUtil.ConvertTimpSpanToString(timeSpan);

                double persent = 1;
                var totalCostTime = timeSpan.TotalSeconds;
                var originalCostTime = originalEndTime - startTime;
                persent = persent - totalCostTime / originalCostTime.TotalSeconds;
                // Capped at 1 only; there is no lower cap.
                persent = persent > 1 ? 1 : persent;
                m_redeployProgressBarImageForBaseUI.fillAmount = (float)persent;
            }
        }
        /// <summary>
        /// Slot controllers switch between "Normal" and "Complete", while the prepare panel
        /// switches between "Preparing" and "Complete".
        /// </summary>
        private void SetRedeployPreparedCtrlState(bool isComplete)
        {
            foreach (var item in m_itemGroupStateCtrlList)
            {
                if (item != null)
                {
                    item.SetToUIStateExtra(isComplete ? "Complete" : "Normal", false, true);
                }
            }
            m_redeployPreparedStateCtrl.SetToUIStateExtra(isComplete ? "Complete" : "Preparing", false, false);
        }
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }
        private void OnStopRedeployButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnStopRedeployButtonClick != null)
            {
                this.EventOnStopRedeployButtonClick();
            }
        }
        private void OnFinishRedeployButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFinishRedeployButtonClick != null)
            {
                this.EventOnFinishRedeployButtonClick();
            }
        }
        private void OnCancelRedeployButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnCancelRedeployButtonClick != null)
            {
                this.EventOnCancelRedeployButtonClick();
            }
        }

        #endregion

        #region 成员方法 加速

        /// <summary>
        /// itemIndex must fall within the built slots, or the list indexer throws; the count is
        /// read fresh from the normal item store.
        /// </summary>
        public void UpdateItemCountText(int itemIndex, int itemID)
        {
            var itemCount = this.PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemID);
            m_speedupItemCtrlList[itemIndex].SetCountText(itemCount.ToString());
        }
        private void OnBindFieldCompleted_AccelerateUI()
        {
            // Every slot gets its own instance of this prefab.
            var iconPrefab = this.GetAssetInContainer<GameObject>("SpeedUpItemPrefab");
            for (int i = 0; i < m_accelerateItemGroup.transform.childCount; i++)
            {
                var itemTransform = m_accelerateItemGroup.transform.GetChild(i);
                m_itemGroupStateCtrlList.Add(itemTransform.GetComponent<CommonUIStateController>());

                // Each slot child must have "ItemDummy" and "SpeedUpValueText" children;
                // Transform.Find returns null when one is missing, and the later calls then throw.
                var itemDummy = itemTransform.Find("ItemDummy");
                var itemIconGameObject = GameObject.Instantiate(iconPrefab);
                // SetParent with false keeps the prefab's local layout relative to the dummy
                // rather than its world position.
                itemIconGameObject.transform.SetParent(itemDummy, false);

                // Controllers on the new instance are created before it is fetched by GetComponent
                // and initialized.
                PrefabControllerCreater.CreateAllControllers(itemIconGameObject);

                var ctrl = itemIconGameObject.GetComponent<CommonItemIconUIController>();
                ctrl.Init(true);
                // The child index stored here is what OnRedeploySpeedUpItemClick reports to
                // subscribers.
                ctrl.SetItemIndex(i);
                ctrl.RegisterItemClickEvent(OnRedeploySpeedUpItemClick);
                m_speedupItemCtrlList.Add(ctrl);

                var costTextComponent = itemTransform.Find("SpeedUpValueText").GetComponent<Text>();
                m_speedupValueTextList.Add(costTextComponent);
            }
            SetButtonClickListener("m_finishRedeployButtonByMoney", OnFinishRedeployByMoneyButtonClick);
        }


        /// <summary>
        /// The cost is refreshed only while charging; after completion the text keeps its last
        /// value.
        /// </summary>
        void TickForAccelerateInfoUI()
        {
            var isCompleted = m_redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();
            if (isCompleted == false)
            {
                SetRedeployTimeInfoForAccelerateUI(m_redeployInfo.m_redeployStartTime, m_redeployInfo.m_redeployChargingEndTime, m_redeployInfo.m_redeployOriginalChargingEndTime);
            }
        }
        private void SetRedeployTimeInfoForAccelerateUI(DateTime startTime, DateTime endTime, DateTime originalEndTime)
        {
            var currTime = PlayerCtx.GetCurrServerTime();
            // After the end time the cost shown is "0".
            if (currTime > endTime)
            {
                m_finishRedeployCostMoneyText.text = "0";
            }
            else
            {
                // The live cost comes from the mothership state, not from the passed times. On
                // each tick while charging it overwrites the realMoneyCost given to
                // SetToAccelerateRedeployUI.
                var moneyCostFormula = this.PlayerCtx.GetLBMotherShipBasic().CalcRedeploySpeedUp2EndCost();
                var costMoney = moneyCostFormula;
                m_finishRedeployCostMoneyText.text = costMoney.ToString();
            }
        }
        private void SetRedeployCostMoneyInfoForAccelerateUI(int moneyCost)
        {
            m_finishRedeployCostMoneyText.text = moneyCost.ToString();
        }
        private void SetSpeedUpItemInfo(Dictionary<string, UnityEngine.Object> resDict)
        {
            // Runs over the built slots in index order; the item id, the owned count, the icon,
            // the rank icon and the duration text are all set for each slot.
            for (int i = 0; i < m_speedupItemCtrlList.Count; i++)
            {
                var itemID = GetSpeedUpItemIdWithIndex(i);
                var itemCount = this.PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemID);
                var itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemID);
                // The icon path is the config's IconResPath under the fixed item image folder,
                // looked up in resDict.
                var itemIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", itemInfo.IconResPath);
                var itemIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconPath, true);

                var itemRankIconPath = Common.Client.ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(itemInfo.SubRank);
                var itemRankIconPathSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemRankIconPath, true);
                m_speedupItemCtrlList[i].SetCommonItemIconInfoWithZeroCount(
                    itemIconSprite,
                    false,
                    false,
                    itemCount ,
                    null,
                    null,
                    itemRankIconPathSprite);
                m_speedupItemCtrlList[i].SetItemIndex(i);
                // The item's Param is treated as seconds of speed-up and formatted as a time span,
                // e.g. 3600 shows as one hour in the string format.
                m_speedupValueTextList[i].text = StringFormatUtil.ConvertTimpSpanToString(TimeSpan.FromSeconds(itemInfo.Param));
            }
        }
        /// <summary>
        /// Only slots 0–2 are mapped to configurable constants; any other index returns 0, so a
        /// fourth slot child would look up item id 0.
        /// </summary>
        private int GetSpeedUpItemIdWithIndex(int itemIdx)
        {
            switch (itemIdx)
            {
                case 0:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.REDEPLOY_ACCEL_ITEM_1_ID).Value;
                case 1:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.REDEPLOY_ACCEL_ITEM_2_ID).Value;
                case 2:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.REDEPLOY_ACCEL_ITEM_3_ID).Value;
                default:
                    return 0;
            }
        }
        public void OnRedeploySpeedUpItemClick(UIControllerBase ctrl)
        {
            // The sender's GameObject must hold a CommonItemIconUIController; otherwise, or when
            // nothing subscribes, the click is ignored.
            var speedupItemCtrl = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (speedupItemCtrl != null && this.EventOnSpeedUpItemClick != null)
            {
                EventOnSpeedUpItemClick(speedupItemCtrl.GetItemIndex());
            }
        }
        /// <summary>
        /// Public, like the slot click handler, and registered in OnBindFieldCompleted_AccelerateUI
        /// against the finish-by-money button.
        /// </summary>
        public void OnFinishRedeployByMoneyButtonClick(UIControllerBase ctrl)
        {
            if (EventOnFinishRedeployByMoneyButtonClick != null)
            {
                EventOnFinishRedeployByMoneyButtonClick();
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Drives the box-opening screen: a row of slot widgets, a notice panel for the picked slot, an
 * unlock-slot popup, a detail popup for a queued box, and a report window listing the items
 * received. Slot controllers are built once from the children of CrackSlotGroup after binding, and
 * their clicks are re-raised as slot-index events for the owning logic. Slot states are laid out
 * from the player's crack data by UpdateCrackSlotListInfo, while Update refreshes countdown,
 * progress and cost every frame for the box at the head of the queue. Windows open and close
 * through the Create…Process methods, which return UI processes built from state-controller
 * transitions rather than toggling objects directly. ShowCrackBoxResultWnd must run before
 * CreateCrackReportWindowProcess(true), because it sets the reward count the animation loops over.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrackManagerUIController : UIControllerBase
    {
        #region Auto Data Bind
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtrl;

        [AutoBind("./MainUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MainUIRoot;               //转蛋主界面

        [AutoBind("./MainUIRoot/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;

        [AutoBind("./BackGround", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BackGroudStateCtrl;

        [AutoBind("./MainUIRoot/CrackSlotGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrackSlotGroup;

        [AutoBind("./MainUIRoot/AllTimeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllTimeGroupStateCtrl;

        [AutoBind("./MainUIRoot/AllTimeGroup/AllTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AllTimeText;                        //总时间

        [AutoBind("./MainUIRoot/CrackState/Detail/OpenButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CrackStateOpenButton;           //立即打开

        [AutoBind("./MainUIRoot/CrackState/Detail/OpenButtonWirhMoney", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CrackStateOpenButtonWirhMoney;  //立即打开

        [AutoBind("./MainUIRoot/CrackState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackNoticeStateCtrl;    //转蛋提示

        [AutoBind("./MainUIRoot/CrackState/Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackNoticeDetailStateCtrl;

        [AutoBind("./MainUIRoot/CrackState/Detail/OpenButtonWirhMoney/RealMoneyGroup/RealMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackRealMoneyText;                 //所需钞票

        [AutoBind("./MainUIRoot/CrackState/Detail/InfoGroup/TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackTimerText;                         //提示 时间

        [AutoBind("./MainUIRoot/CrackState/Detail/CrackItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackItemNameText;                      //提示 盒子角色名字

        [AutoBind("./UnlockCrackSlotWnd", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UnlockCrackSlotWndCtrl; //转蛋开放窗口

        [AutoBind("./UnlockCrackSlotWnd/DetailInfo/InfoGroup/Text2", AutoBindAttribute.InitState.NotInit, false)]
        public Text UnlockSlotText;                     //转蛋开放窗口 盒子号码

        [AutoBind("./UnlockCrackSlotWnd/DetailInfo/InfoGroup/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UnlockMoneyText;                        //钞票

        [AutoBind("./UnlockCrackSlotWnd/DetailInfo/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnlockConfirmButton;

        [AutoBind("./UnlockCrackSlotWnd/DetailInfo/ReturnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnlockReturnButton;

        [AutoBind("./CrackingBoxWnd", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackingBoxInfoWndStateCtrl; //转蛋详情窗口

        [AutoBind("./CrackingBoxWnd/DetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackingBoxCrackStateCtrl;   //转蛋详情窗口 状态控制

        [AutoBind("./CrackingBoxWnd/DetailPanel/ReturnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CrackingBoxInfoWndReturnButton;

        [AutoBind("./CrackingBoxWnd/DetailPanel/SpeedUpButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CrackingBoxInfoWndSpeedUpButton;            //马上开启按钮

        [AutoBind("./CrackingBoxWnd/DetailPanel/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrackingBoxIconDummy;

        [AutoBind("./CrackingBoxWnd/DetailPanel/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackingBoxInfoWndNameText; //盒子的名字

        [AutoBind("./CrackingBoxWnd/DetailPanel/TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackingBoxInfoWndRemainTimeText;       //剩余时间

        [AutoBind("./CrackingBoxWnd/DetailPanel/WarningTextGroup/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackingBoxInfoWndSpeedMoneyValText;    //提升应用(钞票)


        [AutoBind("./CrackGetItemReportWnd", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform CrackReportTransform; //获得道具详情窗口

        [AutoBind("./CrackGetItemReportWnd", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackReportWndStateCtrl; //获得道具详情窗口

        [AutoBind("./CrackGetItemReportWnd/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrackReportItemGroup; //获得道具详情窗口

        [AutoBind("./CrackGetItemReportWnd/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CrackReportBGButton; //获得道具详情窗口

        [AutoBind("./CrackGetItemReportWnd/LeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrackReportWndLeftDummy;             //道具详情窗口移动起点

        [AutoBind("./CrackGetItemReportWnd/RightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CrackReportWndRightDummy;             //道具详情窗口移动重点

        #endregion

        /// <summary>
        /// These names and the two below must match the state names set up in the bound state
        /// controllers; Update and ShowCrackingBoxInfoWnd compare current state names against them.
        /// </summary>
        private const string CrackState_Cracking = "Cracking";      //态：正在破解
        private const string CrackState_Cracked = "Cracked";        //态: 破解结束
        private const string CrackState_WaitForCrack = "WaitForCrack";  //态: 等待破解

        /// <summary>
        /// Shared open/close state names for the panel, popups, notice and total-time group;
        /// IsCrackBoxInfoPanelShow and IsCrackBoxReportPanelShow treat only the "Show" state as
        /// open.
        /// </summary>
        private const string PanelOpenState = "Show";
        private const string PanelCloseState = "Close";

        /// <summary>
        /// Builds a parallel state-effect process for the background controller; the caller runs
        /// it, so nothing changes until then.
        /// </summary>
        public UIProcess GetBackGroudStateUIProcess(string UIState, bool isImmediateComplete, bool allowToRefreshSameState)
        {
            var effectInfo = new UIPlayingEffectInfo(BackGroudStateCtrl, UIState, isImmediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
        }

        public void ShowOrHidePanelWithOutAnim(bool isShow)
        {
            // Toggles the whole object at once, skipping any state transition animation.
            gameObject.SetActive(isShow);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the base binding step can see it.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // The list is null on first binding and again after Clear, so the slots are rebuilt
            // only in those cases and handlers are not subscribed twice.
            if (m_crackSlotCtrlList == null)
            {
                m_crackSlotCtrlList = new List<CrackSlotUIController>();
                for (int i = 0; i < CrackSlotGroup.transform.childCount; i++)
                {
                    // Slot index equals child order under CrackSlotGroup, so reordering children
                    // in the prefab changes which slot maps to which queue position.
                    var go = CrackSlotGroup.transform.GetChild(i).gameObject;
                    PrefabControllerCreater.CreateAllControllers(go);
                    var ctrl = go.GetComponent<CrackSlotUIController>();
                    m_crackSlotCtrlList.Add(ctrl);
                    ctrl.SlotIndex = i;
                    ctrl.EventOnSlotButtonClick += OnCrackSlotButtonClick;
                    ctrl.EventOnCloseButtonClick += OnCrackSlotCloseButtonClick;
                }
            }

            // Popups start hidden; they are shown later through their state-effect processes.
            UnlockCrackSlotWndCtrl.gameObject.SetActive(false);    //解锁钥匙孔->把钞票转换为钥匙 操作窗口
            CrackingBoxInfoWndStateCtrl.gameObject.SetActive(false); //转蛋详情窗口
            CrackReportWndStateCtrl.gameObject.SetActive(false);    //获得道具详情窗口
            BackGroudStateCtrl.gameObject.SetActive(false);

            // Forces the total-time group closed immediately so it does not flash before Update
            // decides whether a queue exists.
            AllTimeGroupStateCtrl.SetToUIStateExtra(PanelCloseState, true, true, null);

            // Applies the horizontal margin adjustment to the report window once, at bind time.
            GraphicSettingHelper.MarginAdjustHorizontal(CrackReportTransform);
        }

        public override void Clear()
        {
            // Calls each slot controller's Clear before dropping the list; setting it to null also
            // makes Update return early and lets the next binding rebuild the slots.
            if (m_crackSlotCtrlList != null)
            {
                foreach (var ctrl in m_crackSlotCtrlList)
                {
                    ctrl.Clear();
                }
                m_crackSlotCtrlList.Clear();
                m_crackSlotCtrlList = null;
            }
            EventOnCrackSlotButtonClick = null;
            EventOnCrackSlotCloseButtonClick = null;
        }

        /// <summary>
        /// Fills the notice panel for a picked slot; config supplies the box name and, for waiting
        /// boxes, the full open time.
        /// </summary>
        public void UpdateCrackStateInfo(ConfigDataCrackBoxInfo config, CrackSlotUIController.SlotState state)
        {
            switch (state)
            {
                // The three box states all open the notice and set its inner detail state; they
                // differ only in which detail state is chosen.
                case CrackSlotUIController.SlotState.Cracked:
                    Debug.Log("CrackStatePanel--UpdateCrackStateInfo state:Cracked");
                    CrackNoticeStateCtrl.SetToUIStateExtra(PanelOpenState, false, true, null);
                    CrackNoticeDetailStateCtrl.SetToUIStateExtra(CrackState_Cracked, false, true, null);
                    CrackItemNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
                    break;
                case CrackSlotUIController.SlotState.Cracking:
                    Debug.Log("CrackStatePanel--UpdateCrackStateInfo state:Cracking");
                    CrackNoticeStateCtrl.SetToUIStateExtra(PanelOpenState, false, true, null);
                    CrackNoticeDetailStateCtrl.SetToUIStateExtra(CrackState_Cracking, false, true, null);
                    CrackItemNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
                    break;
                case CrackSlotUIController.SlotState.WaitForCrack:
                    Debug.Log("CrackStatePanel--UpdateCrackStateInfo state:WaitForCrack");
                    CrackNoticeStateCtrl.SetToUIStateExtra(PanelOpenState, false, true, null);
                    CrackNoticeDetailStateCtrl.SetToUIStateExtra(CrackState_WaitForCrack, false, true, null);
                    CrackItemNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
                    // Only the waiting state sets the time and price here, from the box's full time. For
                    // the opening state, Update writes the live values.
                    CrackTimerText.text = StringFormatUtil.GetStringFromTimeSecond(config.CrackTimeCost);
                    // Cost comes from the crack logic for the full time, e.g. a box with
                    // CrackTimeCost 600 shows the price for 600 seconds.
                    CrackRealMoneyText.text = PlayerCtx.GetLBCrack().CalcRealMoneyCostByCrackingTime(config.CrackTimeCost).ToString();
                    break;
                // Any other state, such as Empty or Locked, deactivates the notice object instead
                // of switching its state; HideCrackStatePanel(false) is a way to make it active
                // again.
                default:
                    Debug.Log("CrackStatePanel--UpdateCrackStateInfo state:Empty");
                    CrackNoticeStateCtrl.gameObject.SetActive(false);
                    break;
            }
        }

        public void HideCrackStatePanel(bool hide = true)
        {
            // The log text shows "Hide" or the open-state name depending on the flag.
            Debug.Log(string.Format("CrackStatePanel--ShowOrHideCrackStatePanel state:{0}", hide ? "Hide":PanelOpenState));
            CrackNoticeStateCtrl.gameObject.SetActive(!hide);
        }

        /// <summary>
        /// Lays out every slot from the player's data in fixed order: opened boxes first, then the
        /// box being opened, then queued boxes, then empty slots, with slots past the available
        /// count locked. Example: 4 slots, 3 available, 1 opened box, queue [a, b] gives Cracked,
        /// Cracking(a), WaitForCrack(b), Locked.
        /// </summary>
        public void UpdateCrackSlotListInfo(Dictionary<string, UnityEngine.Object> resDict)
        {
            var crackSlotInfo = PlayerCtx.GetLBCrack().GetCrackSlotInfo();
            var crackedList = PlayerCtx.GetLBCrack().GetCrackedBoxList();
            for (int i = 0; i < m_crackSlotCtrlList.Count; i++)
            {
                // Slot indexes are zero-based and the available count is a count, so with 3
                // available only indexes 0 to 2 pass this check.
                if (i + 1 > crackSlotInfo.m_availableSlotCount)
                {
                    m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.Locked);
                    // The unlock price is asked per slot index, so each locked slot can show a
                    // different cost.
                    var realMoney = PlayerCtx.GetLBCrack().CalcCrackSlotExtendRealmMoneyCost(i);
                    m_crackSlotCtrlList[i].SetRealMoneyValue(realMoney);
                }
                else if (i < crackedList.Count)
                {
                    m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.Cracked);
                    m_crackSlotCtrlList[i].SetSlotBoxIcon(GetCrackSlotBoxIcon(crackedList[i], resDict));
                }
                else if (crackSlotInfo.m_inQueueItemIndexList.Count > 0)
                {
                    // The first slot after the opened boxes holds the head of the queue, the one
                    // whose timer is running.
                    if (i == crackedList.Count)
                    {
                        m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.Cracking);
                        m_crackSlotCtrlList[i].SetSlotBoxIcon(GetCrackSlotBoxIcon(crackSlotInfo.m_inQueueItemIndexList[0], resDict));
                    }
                    else if (i < crackSlotInfo.m_inQueueItemIndexList.Count + crackedList.Count)
                    {
                        m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.WaitForCrack);
                        // Queue position is slot index minus opened count; with 1 opened box, slot
                        // 2 shows queue item 1.
                        m_crackSlotCtrlList[i].SetSlotBoxIcon(GetCrackSlotBoxIcon(crackSlotInfo.m_inQueueItemIndexList[i - crackedList.Count], resDict));
                    }
                    else
                    {
                        m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.Empty);
                    }
                }
                else
                {
                    m_crackSlotCtrlList[i].SetSlotState(CrackSlotUIController.SlotState.Empty);
                }
            }
        }

        /// <summary>
        /// Resolves an item-store index to its icon sprite through the resource dictionary loaded
        /// by the caller.
        /// </summary>
        private Sprite GetCrackSlotBoxIcon(int itemIndex,Dictionary<string, UnityEngine.Object> resDict)
        {
            var crackBox = PlayerCtx.GetLBItemStore().GetItemByIndex(itemIndex);
            var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(crackBox.GetItemType(), crackBox.GetConfigInfo<object>());
            return CommonUIUtil.GetSpriteFromCache(resDict, iconPath);
        }

        public void Update()
        {
            // Skips work before binding, after Clear, or while the main view is hidden, e.g. while
            // the report window is shown after ShowCrackBoxResultWnd.
            if (m_crackSlotCtrlList == null || !MainUIRoot.gameObject.activeInHierarchy)
                return;

            var crackSlotInfo = PlayerCtx.GetLBCrack().GetCrackSlotInfo();
            if (crackSlotInfo.m_inQueueItemIndexList.Count > 0)
            {
                // The running box sits in the slot right after the opened boxes, the same position
                // UpdateCrackSlotListInfo gives it.
                var crackedCount = PlayerCtx.GetLBCrack().GetCrackedBoxList().Count;
                // Remaining time uses server time and can go negative once the end time passes.
                var time = crackSlotInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime());
                var remainingTimeStr = StringFormatUtil.ConvertTimpSpanToString(time);
                m_crackSlotCtrlList[crackedCount].SetRemaningTime(remainingTimeStr);

                var now = PlayerCtx.GetCurrServerTime();
                var s1 = now.Subtract(crackSlotInfo.m_startTime).TotalSeconds;
                var s2 = (crackSlotInfo.m_endTime.Subtract(crackSlotInfo.m_startTime).TotalSeconds);
                // Progress is elapsed over total duration; start 0 s, end 600 s, now 150 s gives
                // 0.25.
                var process = s1 / s2;
                m_crackSlotCtrlList[crackedCount].SetProgress((float)process);

                // Negative remaining time is clamped to zero before pricing, so an overdue box is
                // priced as 0 seconds.
                var remainingSeconds = time > TimeSpan.Zero ? time.TotalSeconds : 0;
                var realMoney = PlayerCtx.GetLBCrack().CalcRealMoneyCostByCrackingTime(remainingSeconds);
                m_crackSlotCtrlList[crackedCount].SetRealMoneyValue(realMoney);

                // The notice shows live values only while its detail state is Cracking; waiting
                // boxes keep the fixed values from UpdateCrackStateInfo.
                if (CrackNoticeStateCtrl.gameObject.activeInHierarchy && CrackNoticeDetailStateCtrl.GetCurrentUIState() != null && CrackNoticeDetailStateCtrl.GetCurrentUIState().StateName == CrackState_Cracking)
                {
                    CrackTimerText.text = remainingTimeStr;
                    CrackRealMoneyText.text = realMoney.ToString();
                }

                // Same rule for the detail popup: only the running box gets the live countdown and
                // price.
                if (CrackingBoxInfoWndStateCtrl.gameObject.activeInHierarchy && CrackingBoxCrackStateCtrl.GetCurrentUIState() != null && CrackingBoxCrackStateCtrl.GetCurrentUIState().StateName == CrackState_Cracking)
                {
                    CrackingBoxInfoWndRemainTimeText.text = remainingTimeStr;
                    CrackingBoxInfoWndSpeedMoneyValText.text = realMoney.ToString();
                }

                // Total time is the running box's remainder plus the queued boxes' summed time; 90
                // s left plus 300 s and 600 s queued shows 990 s.
                AllTimeText.text = StringFormatUtil.ConvertTimpSpanToString(time.Add(m_waitForCrackTime));
                AllTimeGroupStateCtrl.SetToUIStateExtra(PanelOpenState, true, true, null);
            }
            else
            {
                // With an empty queue the total-time group is switched to its close state.
                AllTimeGroupStateCtrl.SetToUIStateExtra(PanelCloseState, false, false, null);
            }
        }

        /// <summary>
        /// Only fills the unlock popup's texts; opening it is done by
        /// CreateUnLockSlotWindowProcess.
        /// </summary>
        public void ShowUnlockSlotByRealMoneyWnd(int moneyVal,int slotIdx)
        {
            UnlockMoneyText.text = moneyVal.ToString();
            var descStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Crack_UseMoneyToUnlockCrackSlot);
            // slotIdx is zero-based, so the text shows slot 0 as 1.
            UnlockSlotText.text = string.Format(descStr,slotIdx+1);
        }

        /// <summary>
        /// Fills the detail popup for a slot that holds a running or queued box; slotIndex must
        /// point past the opened boxes into the queue.
        /// </summary>
        public void ShowCrackingBoxInfoWnd(int slotIndex, Dictionary<string, UnityEngine.Object> resDict)
        {
            var crackSlotInfo = PlayerCtx.GetLBCrack().GetCrackSlotInfo();
            var crackedCount = PlayerCtx.GetLBCrack().GetCrackedBoxList().Count;

            // The icon widget is created once from the container prefab and reused on later calls.
            if (m_crackingBoxInfoWndIconCtrl == null)
            {
                var crackBoxIconPrefab = GetAssetInContainer<GameObject>("CrackBoxIconPrefab");
                var crackBoxIcon = UnityEngine.Object.Instantiate(crackBoxIconPrefab);
                crackBoxIcon.transform.SetParent(CrackingBoxIconDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(crackBoxIcon);
                m_crackingBoxInfoWndIconCtrl = crackBoxIcon.GetComponent<CommonItemIconUIController>();
            }

            // Queue position is slotIndex minus opened count, as in UpdateCrackSlotListInfo; with
            // 2 opened boxes, slot 3 reads queue item 1.
            var crackBox = PlayerCtx.GetLBItemStore().GetItemByIndex(crackSlotInfo.m_inQueueItemIndexList[slotIndex - crackedCount]);
            var crackBoxConfig = crackBox.GetConfigInfo<ConfigDataCrackBoxInfo>();

            var iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(crackBox.GetItemType(), crackBoxConfig);
            var icon = CommonUIUtil.GetSpriteFromCache(resDict, iconPath);

            // Rank and sub-rank badges are looked up from the box config and loaded from the same
            // resource dictionary as the icon.
            var rankLevel = ClientStoreItemBaseHelper.GetItemRankLevel((crackBoxConfig));
            var rankLevelPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rankLevel);
            var rankLevelIcon = CommonUIUtil.GetSpriteFromCache(resDict, rankLevelPath);

            var subRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(crackBoxConfig);
            var subRankLevelPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(subRankLevel);
            var subRankLevelIcon = CommonUIUtil.GetSpriteFromCache(resDict, subRankLevelPath);

            m_crackingBoxInfoWndIconCtrl.SetCommonItemIconInfo(
                icon, crackBox.IsBind(), crackBox.IsFreezing(), string.Empty, null, rankLevelIcon, subRankLevelIcon, null
            );

            CrackingBoxInfoWndNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(crackBoxConfig.NameStrKey);
            // The running box gets the Cracking state and its time and price are left to Update; a
            // queued box shows its full time and the price for it.
            if (slotIndex == crackedCount)
            {
                CrackingBoxCrackStateCtrl.SetToUIStateExtra(CrackState_Cracking, false, true);
            }
            else
            {
                CrackingBoxCrackStateCtrl.SetToUIStateExtra(CrackState_WaitForCrack, false, true);
                CrackingBoxInfoWndRemainTimeText.text = StringFormatUtil.GetStringFromTimeSecond(crackBoxConfig.CrackTimeCost);
                CrackingBoxInfoWndSpeedMoneyValText.text = PlayerCtx.GetLBCrack().CalcRealMoneyCostByCrackingTime(crackBoxConfig.CrackTimeCost).ToString();
            }
        }

        /// <summary>
        /// Returns true only when the popup's current state is the open state; no current state
        /// counts as closed.
        /// </summary>
        public bool IsCrackBoxInfoPanelShow()
        {
            var state = CrackingBoxInfoWndStateCtrl.GetCurrentUIState();
            if(state != null)
                return state.StateName == PanelOpenState;
            return false;
        }

        /// <summary>
        /// Same check for the report window, used by CreateMainWindowProcess to restore the main
        /// view.
        /// </summary>
        public bool IsCrackBoxReportPanelShow()
        {
            var state = CrackReportWndStateCtrl.GetCurrentUIState();
            if (state != null)
                return state.StateName == PanelOpenState;  
            return false;
        }

        /// <summary>
        /// Reverses the hiding done by ShowCrackBoxResultWnd.
        /// </summary>
        public void ShowMainUI()
        {
            MainUIRoot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Pool of report item widgets; it only grows, and entries beyond the current reward count
        /// stay hidden.
        /// </summary>
        private List<CrackRewardItemUIController> m_crackReportItemIconCtrlList = new List<CrackRewardItemUIController>();
        /// <summary>
        /// Sum of open times for queued boxes after the running one; set only by
        /// UpdateWaitForCrackTime, so it must be called when the queue changes.
        /// </summary>
        private TimeSpan m_waitForCrackTime = TimeSpan.Zero;//总破解时间

        private List<CrackSlotUIController> m_crackSlotCtrlList;
        private CommonItemIconUIController m_crackingBoxInfoWndIconCtrl;

        /// <summary>
        /// Number of report items shown by the last ShowCrackBoxResultWnd;
        /// CreateCrackReportWindowProcess animates exactly this many.
        /// </summary>
        private int m_rewardCount = 0;

        public CrackSlotUIController.SlotState GetSeletedSlotState(int index)
        {
            return m_crackSlotCtrlList[index].CurrSlotState;
        }

        /// <summary>
        /// Clears the highlight on every slot, then highlights one; a negative index leaves all
        /// slots unselected.
        /// </summary>
        public void SetSlectedSlot(int index)
        {
            foreach (var ctrl in m_crackSlotCtrlList)
            {
                ctrl.SetSelectedMode(false);
            }
            if (index >= 0)
            {
                m_crackSlotCtrlList[index].SetSelectedMode(true);
            }
        }

        /// <summary>
        /// Hides the main view and fills the report list, reusing pooled widgets and creating more
        /// only when there are more rewards than widgets.
        /// </summary>
        public void ShowCrackBoxResultWnd(List<StoreItemUpdateInfo> itemInfoList, 
                                          Dictionary<string, UnityEngine.Object> resDict)
        {
            MainUIRoot.SetActive(false);
            m_rewardCount = itemInfoList.Count;
            foreach (var childCtrl in m_crackReportItemIconCtrlList)
            {
                childCtrl.gameObject.SetActive(false);
            }
            for (int i = 0; i < m_rewardCount; i++)
            {
                var itemInfo = itemInfoList[i];
                // An entry with no normal item is read as a bound item, and both the item data and
                // the change amount come from the bound fields.
                bool isBind = itemInfo.m_item == null;
                var storeItemInfo = isBind ? itemInfo.m_bindItem : itemInfo.m_item;
                int changeVal = itemInfo.m_item != null ? itemInfo.m_changeValue : itemInfo.m_bindItemChangeValue;
                var configId = storeItemInfo.m_itemInfo.m_configId;
                var itemType = storeItemInfo.m_itemInfo.m_type;
                var cfgItem = ClientStoreItemBaseHelper.GetItemConfigData(itemType, configId);
                // Indexes are requested in order from 0, so any new widget is appended exactly at
                // position i.
                var itemReportIconCtrl = GetCrackReportItemIconCtrl(i);
                itemReportIconCtrl.UpdateItemInfo(itemType, cfgItem, isBind, resDict, changeVal);
            }
        }

        /// <summary>
        /// Returns the pooled widget at idx or creates one; creation appends, so idx must not
        /// exceed the pool size for list position and idx to agree.
        /// </summary>
        private CrackRewardItemUIController GetCrackReportItemIconCtrl(int idx)
        {
            CrackRewardItemUIController ctrl = null;
            if (idx >= m_crackReportItemIconCtrlList.Count)
            {
                var childPrefab = GetAssetInContainer<GameObject>("CrackRewardItemPrefab");
                var child = UnityEngine.Object.Instantiate(childPrefab);
                child.transform.SetParent(CrackReportItemGroup.transform, false);
                // Placing new widgets last keeps their order under the group in step with the list
                // order.
                child.transform.SetAsLastSibling();
                PrefabControllerCreater.CreateAllControllers(child);
                ctrl = child.GetComponent<CrackRewardItemUIController>();
                m_crackReportItemIconCtrlList.Add(ctrl);
                ctrl.EventOnItemClick += OnCrackReportItemClick;
            }
            else
            {
                ctrl = m_crackReportItemIconCtrlList[idx];
            }
            // The index is written on every call so a click reports the widget's current position.
            ctrl.index = idx;
            return ctrl;
        }

        /// <summary>
        /// Interpolates between the two dummies: 0 gives the left point, 1 the right, 0.5 the
        /// midpoint; Unity clamps values outside 0 to 1.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelPos(float process = 0f)
        {
            return Vector3.Lerp(CrackReportWndLeftDummy.transform.position, CrackReportWndRightDummy.transform.position, process);
        }

        public Vector3 GetCrackReportItemPositionByIndex(int index)
        {
            // Indexes past the pool return zero instead of throwing.
            if (index >= m_crackReportItemIconCtrlList.Count)
                return Vector3.zero;
            return m_crackReportItemIconCtrlList[index].transform.position;
        }
        /// <summary>
        /// Returns the world-space size of a pooled report widget, or zero when the index is past
        /// the pool.
        /// </summary>
        public Vector2 GetCrackReportItemSizeByIndex(int index)
        {
            if (index >= m_crackReportItemIconCtrlList.Count)
                return Vector2.zero;
            return CommonUIUtil.GetRectTransformWorldSize(m_crackReportItemIconCtrlList[index].transform as RectTransform);
        }

        /// <summary>
        /// Exposes a slot's rect transform by index, in the same order as CrackSlotGroup's
        /// children.
        /// </summary>
        public RectTransform GetSlotRectByIndex(int slotIndex)
        {
            return m_crackSlotCtrlList[slotIndex].transform as RectTransform;
        }


        public event Action<int> EventOnCrackSlotButtonClick;
        public event Action<int> EventOnCreackReportItemClick;

        public event Action<int> EventOnCrackSlotCloseButtonClick;

        /// <summary>
        /// Looked up on every access; the cast yields null if the game manager holds another
        /// context type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Sums the open time of every queued box except the first, because Update adds the running
        /// box's live remaining time itself. Example: queue [a, b, c] with b 300 s and c 600 s
        /// gives 900 s.
        /// </summary>
        public void UpdateWaitForCrackTime()
        {
            int remainingTime = 0;
            var spinItemList = this.PlayerCtx.GetLBCrack().GetCrackSlotInfo().m_inQueueItemIndexList;
            for (int i = 1; i < spinItemList.Count; i++)
            {
                var crackItem = this.PlayerCtx.GetLBItemStore().GetItemByIndex(spinItemList[i]);
                // Entries with no item or no box config are skipped and add nothing to the sum.
                if (crackItem == null || crackItem.GetConfigInfo<ConfigDataCrackBoxInfo>() == null)
                    continue;

                remainingTime += crackItem.GetConfigInfo<ConfigDataCrackBoxInfo>().CrackTimeCost;
            }
            m_waitForCrackTime = TimeSpan.FromSeconds(remainingTime);
        }

        /// <summary>
        /// Converts a slot click into its slot index for listeners; nothing is raised when no one
        /// subscribes.
        /// </summary>
        private void OnCrackSlotButtonClick(CrackSlotUIController crackSlotCtrl)
        {
            if (crackSlotCtrl != null && EventOnCrackSlotButtonClick != null)
                EventOnCrackSlotButtonClick.Invoke(crackSlotCtrl.SlotIndex);
        }

        private void OnCrackSlotCloseButtonClick(CrackSlotUIController crackSlotCtrl)
        {
            if (crackSlotCtrl != null && EventOnCrackSlotCloseButtonClick != null)
                EventOnCrackSlotCloseButtonClick.Invoke(crackSlotCtrl.SlotIndex);
        }

        /// <summary>
        /// Forwards the clicked report widget's index, as set in GetCrackReportItemIconCtrl.
        /// </summary>
        private void OnCrackReportItemClick(UIControllerBase ctrl)
        {
            var crackReportCtrl = ctrl as CrackRewardItemUIController;

            if (EventOnCreackReportItemClick != null)
                EventOnCreackReportItemClick.Invoke(crackReportCtrl.index);
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // If the report window is open, the main view was hidden by ShowCrackBoxResultWnd, so
            // it is reactivated before the panel transition.
            if(IsCrackBoxReportPanelShow())
                ShowMainUI();
            var effectInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, isShow ? PanelOpenState : PanelCloseState, immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
        }

        /// <summary>
        /// Opening builds a parent process holding the window fade-in and a serial run of per-item
        /// animations over m_rewardCount items; closing is a single state transition.
        /// </summary>
        public UIProcess CreateCrackReportWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIProcess process;
            if (isShow)
            {
                process = UIProcessFactory.CreateExecutorProcess(mode);
                // Wraps the state change so the step ends only when the transition's completion
                // callback fires, passing its result on.
                var FadeInCtrl = UIProcessFactory.CreateExecutorProcess(mode, new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    CrackReportWndStateCtrl.SetToUIStateExtra(PanelOpenState, immediateComplete, allowToRefreshSameState, (res) =>
                    {
                        if (onEnd != null)
                            onEnd.Invoke(res);
                    });
                }));
                // Serial mode plays the item animations one after another in list order.
                var itemFadeInOutProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
                for (int i = 0; i < m_rewardCount; i++)
                {
                    itemFadeInOutProcess.AddChild(m_crackReportItemIconCtrlList[i].CreateItemProcess(false,true));
                }
                process.AddChild(FadeInCtrl, itemFadeInOutProcess);
            }
            else
            {
                var effectInfo = new UIPlayingEffectInfo(CrackReportWndStateCtrl, PanelCloseState, immediateComplete, allowToRefreshSameState);
                process = UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
            }
            return process;
        }
        public UIProcess CreateUnLockSlotWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var effectInfo = new UIPlayingEffectInfo(UnlockCrackSlotWndCtrl, isShow ? PanelOpenState : PanelCloseState, immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
        }
        public UIProcess CreateBoxInfoWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var effectInfo = new UIPlayingEffectInfo(CrackingBoxInfoWndStateCtrl, isShow ? PanelOpenState : PanelCloseState, immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
        }
    }
}

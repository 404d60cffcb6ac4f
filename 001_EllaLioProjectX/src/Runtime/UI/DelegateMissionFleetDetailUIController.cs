/*
 * Drives the detail panel for one delegated fleet mission. It builds its captain, ship and reward
 * icon slots once after binding, and SetDelegateMissionInfo then fills them from a
 * DelegateMissionInfo. That call also picks the header, result badge, journal or reward view and
 * button set from the mission state. The mission passed in is kept in m_delegateMission, which
 * Update reads each frame to refresh the countdown and progress bar while the mission is working
 * or being invaded, and which the journal builder reads for the state. Button handlers switch
 * between the reward and journal views locally and forward everything else to subscribers through
 * the public events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateMissionFleetDetailUIController : UIControllerBase
    {
        /// <summary>
        /// Mission currently shown. SetDelegateMissionInfo assigns it before anything else, and
        /// Update and ShowMissionJournalInfo both read it, so they depend on that call having run;
        /// while it is null, Update returns at once.
        /// </summary>
        DelegateMissionInfo m_delegateMission;

        /// <summary>
        /// Asset keys looked up with GetAssetInContainer; each must name a prefab in this
        /// controller's asset container, or the slot and journal builders have nothing to
        /// instantiate.
        /// </summary>
        private const string AssetName_CaptainItemPrefab = "CaptainItemPrefab";
        private const string AssetName_CommonItemIconPrefab = "CommonItemIconPrefab";
        private const string AssetName_ItemSimpleInfoUIPrefab = "ItemSimpleInfoUIPrefab";
        private const string AssetName_InvadeInfoUIPrefab = "DelegateMissionInvadeInfoPrefab";

        /// <summary>
        /// State names passed to CommonUIStateController.SetToUIStateExtra. The strings must match
        /// the states defined on the bound state controllers, so renaming one here needs the same
        /// rename there.
        /// </summary>
        private const string MissionTimeState_Finish = "Finish";
        private const string MissionTimeState_Remaining = "Remaining";

        /// <summary>
        /// Result badge states chosen in ShowMissionBasicInfo: BeInvade for missions being invaded
        /// or completed after an invasion, Recall for CancelByPlayer, Complete for a clean
        /// completion and Failed for Cancel.
        /// </summary>
        private const string MissionResultState_BeInvade = "BeInvade";
        private const string MissionResultState_Recall = "Recall";
        private const string MissionResultState_Complete = "Complete";
        private const string MissionResultState_Failed = "Failed";

        /// <summary>
        /// Button group layouts. The Confirm pairs are used outside history mode and the Close
        /// pairs in history mode; each pair offers the button for whichever of the reward or
        /// journal views is currently hidden.
        /// </summary>
        private const string ButtonGroupState_Recall = "Recall";
        private const string ButtonGroupState_Rescue = "Rescue";
        private const string ButtonGroupState_Confirm = "Confirm";
        private const string ButtonGroupState_ConfirmAndWatchReward = "ConfirmAndWatchReward";
        private const string ButtonGroupState_ConfirmAndWatchJournal = "ConfirmAndWatchJournal";
        private const string ButtonGroupState_WatchRewardAndClose = "WatchRewardAndClose";
        private const string ButtonGroupState_WatchLogAndClose = "WatchLogAndClose";

        /// <summary>
        /// States of CaptainOrShipGroupStateCtrl chosen by ShowCaptainOrShipList: true selects the
        /// Captain state, false the Ship state.
        /// </summary>
        private const string ChangeButton_Ship = "Ship";
        private const string ChangeButton_Captatin = "Captain";

        /// <summary>
        /// True when the mission is shown from history. It selects the history button layouts and,
        /// in SetDelegateMissionInfo, skips the experience calculation so captains keep their
        /// stored level and exp.
        /// </summary>
        private bool m_isHistory;

        /// <summary>
        /// Icon slots created once in OnBindFiledsCompleted, one per child of the matching group
        /// object, so the child count caps how many captains, ships or rewards can be shown.
        /// </summary>
        List<CommonCaptainIconUIController> m_captainIconList;
        List<CommonItemIconUIController> m_shipIconList;
        /// <summary>
        /// Index-aligned with m_captainIconList: entry i is the level-up effect found under the
        /// same captain slot.
        /// </summary>
        private List<CommonUIStateController> m_captainLevelUpEffectList;
        List<CommonItemIconUIController> m_fleetRewardIconList;
        List<CommonItemIconUIController> m_missionRewardIconList;
        /// <summary>
        /// Index-aligned with the reward icon lists: entry i is the first child of reward slot i,
        /// captured before the icon was added to that slot.
        /// </summary>
        List<GameObject> m_fleetRewardIconEffectList;
        List<GameObject> m_missionRewardIconEffectList;
        /// <summary>
        /// Journal entries built by ShowMissionJournalInfo; they are destroyed and the list emptied
        /// at the start of every rebuild, so entries do not pile up across calls.
        /// </summary>
        List<DelegateMissionInvadeInfoUIController> m_invadeInfoUIList = new List<DelegateMissionInvadeInfoUIController>();

        #region EventFunction
        /// <summary>
        /// Raised when a player name in a journal entry is clicked, passing that entry's player
        /// info.
        /// </summary>
        public event Action<PlayerSimpleInfo> EventOnInvadeInfoPlayerNameClick;
        /// <summary>
        /// Raised for clicks on either fleet or mission reward icons, since both lists share one
        /// handler.
        /// </summary>
        public event Action<CommonItemIconUIController> EventOnMissionRewardItemClick;
        /// <summary>
        /// Raised with no argument. This controller does not switch between captains and ships
        /// itself, so a subscriber must call ShowCaptainOrShipList.
        /// </summary>
        public event Action EventOnChangeButtonClick;
        /// <summary>
        /// Raised only after the reward view and its button layout are already shown.
        /// </summary>
        public event Action EventOnWatchRewardButtonClick;
        public event Action EventOnWatchJornalButtonClick;
        #endregion

        #region AutoBind
        /// <summary>
        /// AutoBind ties each field below to the child object at the given path under this
        /// controller, so the paths must follow the prefab hierarchy exactly.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        ButtonEx BackGroundButton;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        [AutoBind("./CaptainOrShipGroup/ChangeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ChangeButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/RecallButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecallButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SubCloseButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/RescueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RescueButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/CallForRescueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CallForRescueButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/WatchRewardButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WatchRewardButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup/WatchJournalButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WatchJournalButton;

        [AutoBind("./MissionDetailPanel/ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonGroupStateCtrl;

        [AutoBind("./CaptainOrShipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CaptainOrShipGroupStateCtrl;

        [AutoBind("./CaptainOrShipGroup/CaptainGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CaptainGroup;

        [AutoBind("./CaptainOrShipGroup/ShipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipGroup;

        [AutoBind("./MissonInfoPanel/MissionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionNameText;

        [AutoBind("./MissonInfoPanel/MissionDetailGroup/MissionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionText;

        /// <summary>
        /// Switches between the finish-duration and remaining-time layouts; only the text of the
        /// active layout is written.
        /// </summary>
        [AutoBind("./MissonInfoPanel/FinishOrRemainTimeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FinishTimeStateCtrl;

        [AutoBind("./MissonInfoPanel/FinishOrRemainTimeGroup/FinishTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FinishTimeText;

        [AutoBind("./MissonInfoPanel/FinishOrRemainTimeGroup/RemainingTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RemainingTimeText;

        /// <summary>
        /// Filled by Update as elapsed time over total mission time.
        /// </summary>
        [AutoBind("./MissonInfoPanel/FinishOrRemainTimeGroup/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image TimeProgressBar;

        [AutoBind("./MissonInfoPanel/ResultImageGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MissionResultStateCtrl;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionJournalRoot;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionStartMsg", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionStartMsg;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionStartMsg/StartMsgText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StartMsgText;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionStartMsg/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionStartTime;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionStartMsg/DateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionStartDate;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionEndMsg", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionEndMsg;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionEndMsg/EndMsgText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EndMsgText;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionEndMsg/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionEndTime;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/JournalGroup/MissionEndMsg/DateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionEndDate;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionRewardRoot;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/Loss", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionLoss;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/Loss/LosssValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MissionLossValueText;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/FleetReward/FleetRewardGroup/Group", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionFleetRewardGroup;

        /// <summary>
        /// Shown instead of the fleet reward slots when the mission has no process rewards.
        /// </summary>
        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/FleetReward/FleetRewardGroup/LossRewardText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FleetRewardLoss;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/FleetReward/FleetRewardGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FleetRewardGroupCtrl;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/MissionReward/MissionRewardGroup/Group", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionRewardGroup;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/MissionReward/MissionRewardGroup/LossRewardText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MissionRewardLoss;

        [AutoBind("./MissionDetailPanel/DetailGroupScrollView/Viewport/DetailGroup/RewardRoot/MissionReward/MissionRewardGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MissionRewardGroupCtrl;

        /// <summary>
        /// Confirmation panel toggled by ShowRecallFleetPanel; SetDelegateMissionInfo hides it
        /// every time a mission is loaded.
        /// </summary>
        [AutoBind("./RecallPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RecallPanel;

        [AutoBind("./RecallPanel/DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecallCancelButton;

        [AutoBind("./RecallPanel/DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecallConfirmButton;

        /// <summary>
        /// The left and right dummies mark the ends of the line along which
        /// GetItemSimpleInfoPanelPos places the item info panel.
        /// </summary>
        [AutoBind("./ItemSimpleInfoPanelLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoPanelLeftDummy;

        [AutoBind("./ItemSimpleInfoPanelRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoPanelRightDummy;

        [AutoBind("./PlayerSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PlayerSimpleInfoPanelDummy;
        #endregion

        /// <summary>
        /// Builds each slot list once per instance. The null checks stop a second call from
        /// duplicating icons, while the localisation flag and the three button listeners are set
        /// again on every call.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            if (m_captainIconList == null)
            {
                m_captainIconList = new List<CommonCaptainIconUIController>();
                m_captainLevelUpEffectList = new List<CommonUIStateController>();
                // Fetched once and reused for every captain slot.
                GameObject puaCaptainItemPrefab = GetAssetInContainer<GameObject>(AssetName_CaptainItemPrefab);
                for (int i = 0; i < CaptainGroup.transform.childCount; i++)
                {
                    Transform captainRoot = CaptainGroup.transform.GetChild(i);
                    // Read before the captain icon is added, so it finds the slot's own level-up
                    // effect rather than a state controller inside the new icon.
                    CommonUIStateController levelUP = captainRoot.GetComponentInChildren<CommonUIStateController>();
                    m_captainLevelUpEffectList.Add(levelUP);
                    m_captainIconList.Add(CreatCaptainItem(puaCaptainItemPrefab, captainRoot));
                    // Moving the effect after the icon makes it render on top, since later UI
                    // siblings draw over earlier ones.
                    levelUP.transform.SetAsLastSibling();
                }
            }

            if (m_shipIconList == null) 
            {
                m_shipIconList = new List<CommonItemIconUIController>();
                GameObject puaItemPrefab = GetAssetInContainer<GameObject>(AssetName_CommonItemIconPrefab);           
                // The ship group is switched on only for the creation loop and switched off again
                // right after it.
                ShipGroup.gameObject.SetActive(true);
                for (int i = 0; i < ShipGroup.transform.childCount; i++)
                {
                    Transform shipRoot = ShipGroup.transform.GetChild(i);
                    m_shipIconList.Add(CreateShipItem(puaItemPrefab, shipRoot.transform));
                }
                ShipGroup.gameObject.SetActive(false);
            } 

            // The reward root is likewise switched on for slot creation and switched off again
            // once both reward lists exist; ShowRewardOrJournal decides its visibility later.
            MissionRewardRoot.SetActive(true);

            if (m_fleetRewardIconList == null)
            {
                m_fleetRewardIconList = new List<CommonItemIconUIController>();
                m_fleetRewardIconEffectList = new List<GameObject>();
                for (int i = 0; i < MissionFleetRewardGroup.transform.childCount; i++)
                {
                    Transform root = MissionFleetRewardGroup.transform.GetChild(i);
                    // Child 0 is read before the icon is added, so it is the slot's own effect
                    // object; the icon is then moved to first place so it draws beneath that
                    // effect.
                    m_fleetRewardIconEffectList.Add(root.GetChild(0).gameObject);
                    CommonItemIconUIController ctrl = CreateRewardItem(root, i, OnMissionRewardItemClick);
                    m_fleetRewardIconList.Add(ctrl);
                    ctrl.transform.SetAsFirstSibling();
                }
            }

            if (m_missionRewardIconList == null)
            {
                m_missionRewardIconList = new List<CommonItemIconUIController>();
                m_missionRewardIconEffectList = new List<GameObject>();
                for (int i = 0; i < MissionRewardGroup.transform.childCount; i++)
                {
                    Transform root = MissionRewardGroup.transform.GetChild(i);
                    m_missionRewardIconEffectList.Add(root.GetChild(0).gameObject);
                    CommonItemIconUIController ctrl = CreateRewardItem(root, i, OnMissionRewardItemClick);
                    m_missionRewardIconList.Add(ctrl);
                    ctrl.transform.SetAsFirstSibling();
                }
            }
            MissionRewardRoot.SetActive(false);

            // Listeners are attached by button name through the base class; Clear removes them
            // again by passing null.
            SetButtonClickListener("ChangeButton", OnChangeButtonClick);
            SetButtonClickListener("WatchJournalButton", OnWatchJornalButtonClick);
            SetButtonClickListener("WatchRewardButton", OnWatchRewardButtonClick);
        }

        /// <summary>
        /// Instantiates a slot icon and creates its controllers. It then parents the icon without
        /// keeping world position, so the icon takes the slot's layout, and returns the captain
        /// icon controller on the root.
        /// </summary>
        CommonCaptainIconUIController CreatCaptainItem(GameObject itemPrefab, Transform rootTransform)
        {
            GameObject puaItem = GameObject.Instantiate(itemPrefab);
            PrefabControllerCreater.CreateAllControllers(puaItem);
            puaItem.transform.SetParent(rootTransform, false);
            return puaItem.GetComponent<CommonCaptainIconUIController>();
        }

        /// <summary>
        /// Same steps as the captain slot, returning the item icon controller used for ships.
        /// </summary>
        CommonItemIconUIController CreateShipItem(GameObject itemPrefab, Transform rootTransform)
        {
            GameObject puaItem = GameObject.Instantiate(itemPrefab);
            PrefabControllerCreater.CreateAllControllers(puaItem);
            puaItem.transform.SetParent(rootTransform, false);
            return puaItem.GetComponent<CommonItemIconUIController>();
        }

        /// <summary>
        /// Drops the mission, unhooks the shared reward click handler from every reward icon and
        /// removes the three named button listeners. Afterwards Update does nothing, because
        /// m_delegateMission is null.
        /// </summary>
        public override void Clear()
        {
            m_delegateMission = null;

            if (m_fleetRewardIconList != null)
            {
                foreach (var iconCtrl in m_fleetRewardIconList)
                {
                    // The handler was registered through RegisterItemClickEvent; here it is
                    // removed from the ScrollItemBaseUIController event on the same object.
                    var itemIcon = iconCtrl.gameObject.GetComponent<ScrollItemBaseUIController>();
                    itemIcon.EventOnUIItemClick -= OnMissionRewardItemClick;
                }
            }
            // Only the list is emptied; the icon objects remain as children of their slots.
            m_fleetRewardIconList.Clear();

            if (m_missionRewardIconList != null)
            {
                foreach (var iconCtrl in m_missionRewardIconList)
                {
                    var itemIcon = iconCtrl.gameObject.GetComponent<ScrollItemBaseUIController>();
                    itemIcon.EventOnUIItemClick -= OnMissionRewardItemClick;
                }
            }
            m_missionRewardIconList.Clear();

            SetButtonClickListener("ChangeButton", null);
            SetButtonClickListener("WatchJournalButton", null);
            SetButtonClickListener("WatchRewardButton", null);
        }

        /// <summary>
        /// Fills the whole panel for one mission, and the order matters. m_delegateMission is
        /// assigned first because ShowMissionJournalInfo reads it. The view then resets to captains
        /// with the recall panel closed. Captain slots, ship slots, the header and the
        /// state-specific section are filled in that order.
        /// </summary>
        public void SetDelegateMissionInfo(DelegateMissionInfo delMission, bool isHistory,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_delegateMission = delMission;
            m_isHistory = isHistory;
            ShowCaptainOrShipList(true);
            ShowRecallFleetPanel(false);
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Slots past the captain count are hidden; for example, 5 slots and 3 captains show
            // slots 0 to 2. Every level-up effect starts hidden and is shown only for a captain
            // that gains a level.
            for (int i = 0; i < m_captainIconList.Count; i++)
            {
                m_captainIconList[i].gameObject.SetActive(i < delMission.m_captainList.Count);
                m_captainLevelUpEffectList[i].gameObject.SetActive(false);
                if (i < delMission.m_captainList.Count)
                {
                    var captain = delMission.m_captainList[i];
                    m_captainIconList[i].SetCaptainInfo(captain, m_isHistory, false, resDict);
                    // Destroyed captains are marked whatever the mission state.
                    if (IsCaptainDestroyedInMission(delMission, captain))
                    {
                        m_captainIconList[i].SetStrikeDestroyedState();
                    }

                    // Experience changes are shown only for completed missions. For history
                    // entries addLevel, addExp and currentLv all stay 0, so the last else path
                    // runs and the stored level and exp are shown unchanged.
                    if (delMission.m_state== DelegateMissionState.Complete)
                    {
                        int addLevel = 0;
                        int beforeLevel = captain.GetLevel();
                        long beforeExp = captain.m_dynamicInfo.m_exp;
                        int addExp = 0;
                        int currentLv = 0;
                        if (!isHistory)
                        {
                            // currentLv receives the Exp value of the mission's signal config, the
                            // experience amount used in the calculations below.
                            var configNum = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(delMission.m_sourceSignal.m_configId);
                            currentLv = configNum.Exp;
                            var hiredCaptain = ctx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captain.GetInstanceId());
                            // The hired captain is found by instance ID in the player context.
                            // CheckAddExp2Captain returns the number of levels gained and reports
                            // addExp, which the branches below subtract from currentLv.
                            addLevel = ctx.GetLBHiredCaptainManagement().CheckAddExp2Captain(hiredCaptain, currentLv, out addExp);
                        }

                        // Level-up case. Displayed exp is old exp plus the old level's
                        // LevelTotalExp plus the grant, minus addExp, minus the new level's
                        // LevelTotalExp. Example: beforeLevel 3, beforeExp 40, LevelTotalExp 100
                        // at level 3 and 200 at level 4, grant 80, addExp 0 and addLevel 1 give
                        // level 4 with 40+100+80-0-200 = 20.
                        if (addLevel > 0)
                        {
                            m_captainIconList[i].SetLevelUpState();
                            m_captainLevelUpEffectList[i].gameObject.SetActive(true);
                            m_captainLevelUpEffectList[i].SetToUIStateExtra("Show", false, true);
                            var levelInfoConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(beforeLevel + addLevel);
                            var beforeLevelInfoConfig =
                                ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainLevelInfo(beforeLevel);
                            m_captainIconList[i].SetLevelInfo(beforeLevel + addLevel,beforeExp+beforeLevelInfoConfig.LevelTotalExp+currentLv-addExp-levelInfoConfig.LevelTotalExp);
                        }
                        else
                        {
                            // No level gained. With a grant of 80 and addExp 30 the icon shows
                            // beforeExp + 50; when addExp equals or exceeds the grant, the old exp
                            // is shown as is. Both paths set the exp-added state.
                            if (addExp < currentLv)
                            {
                                m_captainIconList[i].SetExpAddState();
                                m_captainIconList[i].SetLevelInfo(beforeLevel, beforeExp + currentLv - addExp);
                            }
                            else
                            {
                                m_captainIconList[i].SetExpAddState();
                                m_captainIconList[i].SetLevelInfo(beforeLevel,beforeExp);
                            }

                        }

                    }
                }
            }

            // Ship slots are counted by captains too, one ship per captain, resolved from each
            // captain's current ship ID.
            for (int i = 0; i < m_shipIconList.Count; i++)
            {
                m_shipIconList[i].gameObject.SetActive(i < delMission.m_captainList.Count);
                if (i < delMission.m_captainList.Count)
                {
                    var captain = delMission.m_captainList[i];
                    var shipInfo = EllaLio.ProjectX.Common.LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(captain.m_dynamicInfo.m_currShipId);
                    // When no ship config is found, the slot's content is not updated.
                    if (shipInfo!=null)
                    {
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, shipInfo, false, false,
                            m_shipIconList[i], resDict);
                        // Uses the same destroyed check as the captain slots, so a lost captain
                        // and that captain's ship are marked together.
                        m_shipIconList[i].SetShipDestroyedState(IsCaptainDestroyedInMission(delMission, captain));
                    }
                }
            }

            ShowMissionBasicInfo(delMission);
            // Chooses the lower section. Complete, Cancel and CancelByPlayer build both rewards
            // and journal, open on rewards and hide the top close button, leaving the button group
            // as the way out. Invading shows rewards with the rescue layout. Working builds only
            // the journal, with the recall layout.
            switch (delMission.m_state)
            {
                case DelegateMissionState.Complete:
                case DelegateMissionState.Cancel:
                case DelegateMissionState.CancelByPlayer:
                    ShowMissionRewardInfo(delMission, resDict);
                    ShowWorkingMissionInfo(delMission);
                    ShowRewardOrJournal(true);
                    // History missions get the log-and-close layout, others confirm plus a journal
                    // button; the watch-journal and watch-reward handlers swap these pairs
                    // afterwards.
                    ButtonGroupStateCtrl.SetToUIStateExtra(m_isHistory ? ButtonGroupState_WatchLogAndClose: ButtonGroupState_ConfirmAndWatchJournal, false, true);
                    CloseButton.gameObject.SetActive(false);
                    break;
                case DelegateMissionState.Invading:
                    ShowMissionRewardInfo(delMission, resDict);
                    ShowRewardOrJournal(true);
                    ButtonGroupStateCtrl.SetToUIStateExtra(ButtonGroupState_Rescue, false, true);
                    CloseButton.gameObject.SetActive(true);
                    break;
                case DelegateMissionState.Working:
                    ShowWorkingMissionInfo(delMission);
                    ShowRewardOrJournal(false);
                    ButtonGroupStateCtrl.SetToUIStateExtra(ButtonGroupState_Recall, false, true);
                    CloseButton.gameObject.SetActive(true);
                    break;
            }         
        }

        /// <summary>
        /// Shows or hides the recall confirmation panel.
        /// </summary>
        public void ShowRecallFleetPanel(bool show)
        {
            RecallPanel.gameObject.SetActive(show);
        }

        /// <summary>
        /// Per-frame refresh of the live countdown and progress bar, active only while the mission
        /// is working or being invaded.
        /// </summary>
        public void Update()
        {
            if (m_delegateMission == null)
            {
                return;
            }
            if (m_delegateMission.m_state == DelegateMissionState.Working
                || m_delegateMission.m_state == DelegateMissionState.Invading)
            {
                var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                DateTime currentTime = ctx.GetCurrServerTime();
                // Remaining time is completion time minus current server time; once completion has
                // passed, the span turns negative and is handed to the formatter as is.
                var timeSpan = m_delegateMission.m_completeTime.Subtract(currentTime);
                RemainingTimeText.text = StringFormatUtil.ConvertTimpSpanToString(timeSpan);

                // Progress is elapsed seconds over total seconds. Example: start 10:00, complete
                // 11:00 and server time 10:15 give 900/3600 = 0.25. The clamp keeps the bar within
                // 0 to 1 when server time is before the start or past completion.
                var currentProcessTime = currentTime - m_delegateMission.m_startTime;
                var totalProcessTime = m_delegateMission.m_completeTime - m_delegateMission.m_startTime;
                double time = currentProcessTime.TotalSeconds;
                float ratio = (float)(time / totalProcessTime.TotalSeconds);
                ratio = Mathf.Clamp(ratio, 0, 1);
                TimeProgressBar.fillAmount = ratio;
            }
        }

        #region ForSimpleInfo
        /// <summary>
        /// Places the item info panel on the line between the left and right dummies: 0 gives the
        /// left dummy, 1 the right one and 0.5 the midpoint. Vector3.Lerp clamps values outside 0
        /// to 1.
        /// </summary>
        public Vector3 GetItemSimpleInfoPanelPos(float process)
        {
            return Vector3.Lerp(ItemSimpleInfoPanelLeftDummy.transform.position, ItemSimpleInfoPanelRightDummy.transform.position, process);
        }

        /// <summary>
        /// Returns the constant 4 and does not read the reward slot lists.
        /// </summary>
        public int GetRewardItemCount()
        {
            return 4;
        }
        #endregion

        /// <summary>
        /// Wraps the root state controller's Show or Close transition in a parallel UI process, so
        /// callers can run the window animation alongside other processes.
        /// </summary>
        public UIProcess CreatMainWindowUIProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = true)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_commonUIStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState)
            );
        }

        /// <summary>
        /// Creates one reward icon inside a slot, fetching the prefab on each call. The slot index
        /// is stored on the icon before Init, and the click action is registered so clicks reach
        /// OnMissionRewardItemClick.
        /// </summary>
        CommonItemIconUIController CreateRewardItem(Transform rootTrans, int idx, Action<UIControllerBase> onClickAction)
        {
            GameObject puaItemPrefab = GetAssetInContainer<GameObject>(AssetName_CommonItemIconPrefab);
            GameObject puaItem = GameObject.Instantiate(puaItemPrefab);
            PrefabControllerCreater.CreateAllControllers(puaItem);
            puaItem.transform.SetParent(rootTrans, false);
            var puaItemCtrl = puaItem.GetComponent<CommonItemIconUIController>();
            puaItemCtrl.SetItemIndex(idx);
            puaItemCtrl.Init(true);
            puaItemCtrl.RegisterItemClickEvent(onClickAction);
            return puaItemCtrl;
        }

        /// <summary>
        /// true shows the captain list, false the ship list.
        /// </summary>
        public void ShowCaptainOrShipList(bool showCaptainOrShip)
        {
            CaptainOrShipGroupStateCtrl.SetToUIStateExtra(showCaptainOrShip? ChangeButton_Captatin : ChangeButton_Ship, false, true);
        }

        /// <summary>
        /// Fills the header. Name and goal text come from the signal config, then the time layout
        /// and result badge are set from the mission state.
        /// </summary>
        void ShowMissionBasicInfo(DelegateMissionInfo delMission)
        {
            var signalInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSignalInfo(delMission.m_sourceSignal.m_configId);
            MissionNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(signalInfo.NameStrKey);
            string sourceStr= GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(signalInfo.TargetStrKey);

            // For mineral and transport signals the goal string is a format template, filled with
            // a count as {0} and a name as {1}; fight signals use it unchanged.
            switch (delMission.m_sourceSignal.m_type)
            {
                case SignalType.SignalType_DelegateFight:
                    MissionText.text = sourceStr;
                    break;
                case SignalType.SignalType_DelegateMineral:
                    // Defaults used when the signal carries no parameters: this fixed mineral ID
                    // with a count of 0. Otherwise parameter 0 is the mineral ID and parameter 1
                    // the count.
                    int mineralId = 6;
                    int count = 0;
                    if (delMission.m_sourceSignal.m_params.Count>0)
                    {
                        mineralId = delMission.m_sourceSignal.m_params[0];
                        count = delMission.m_sourceSignal.m_params[1];
                    }
                    var mineralConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralId);
                    string name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(mineralConfig.NameStrKey);
                    MissionText.text = string.Format(sourceStr, count, name);
                    break;
                case SignalType.SignalType_DelegateTransport:
                    // Transport signals read the destination solar system ID from parameter 3 and
                    // the quantity from parameter 4.
                    var sysInfo =
                        ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(delMission.m_sourceSignal.m_params[3]);
                    int qty = delMission.m_sourceSignal.m_params[4];
                    MissionText.text = string.Format(sourceStr, qty, StarMapUIHelper.GetSolarSystemName(sysInfo));
                    break;
            }

            // Working and Invading use the remaining-time layout, whose text and bar Update keeps
            // current. Finished states show the duration from start to completion; for example,
            // 09:00 to 11:30 gives a span of 2 h 30 min, formatted by ConvertTimpSpanToString.
            switch (delMission.m_state)
            {
                case DelegateMissionState.Working:
                    FinishTimeStateCtrl.SetToUIStateExtra(MissionTimeState_Remaining, false, true);
                    MissionResultStateCtrl.gameObject.SetActive(false);
                    break;
                case DelegateMissionState.Complete:
                    FinishTimeStateCtrl.SetToUIStateExtra(MissionTimeState_Finish, false, true);
                    var result = delMission.m_completeTime.Subtract(delMission.m_startTime);
                    FinishTimeText.text = StringFormatUtil.ConvertTimpSpanToString(result);
                    MissionResultStateCtrl.gameObject.SetActive(true);
                    // A completed mission that recorded any invasion shows the BeInvade badge
                    // instead of Complete.
                    if (delMission.m_invadeInfoList!=null && delMission.m_invadeInfoList.Count>0)
                    {
                        MissionResultStateCtrl.SetToUIStateExtra(MissionResultState_BeInvade, false, true);
                    }
                    else
                    {
                        MissionResultStateCtrl.SetToUIStateExtra(MissionResultState_Complete, false, true);
                    }
                    break;
                case DelegateMissionState.Cancel:
                    FinishTimeStateCtrl.SetToUIStateExtra(MissionTimeState_Finish, false, true);
                    var result1 = delMission.m_completeTime.Subtract(delMission.m_startTime);
                    FinishTimeText.text = StringFormatUtil.ConvertTimpSpanToString(result1);
                    MissionResultStateCtrl.gameObject.SetActive(true);
                    MissionResultStateCtrl.SetToUIStateExtra(MissionResultState_Failed, false, true);
                    break;
                case DelegateMissionState.CancelByPlayer:
                    FinishTimeStateCtrl.SetToUIStateExtra(MissionTimeState_Finish, false, true);
                    var result2 = delMission.m_completeTime.Subtract(delMission.m_startTime);
                    FinishTimeText.text = StringFormatUtil.ConvertTimpSpanToString(result2);
                    MissionResultStateCtrl.gameObject.SetActive(true);
                    MissionResultStateCtrl.SetToUIStateExtra(MissionResultState_Recall, false, true);
                    break;
                case DelegateMissionState.Invading:
                    FinishTimeStateCtrl.SetToUIStateExtra(MissionTimeState_Remaining, false, true);
                    MissionResultStateCtrl.gameObject.SetActive(true);
                    MissionResultStateCtrl.SetToUIStateExtra(MissionResultState_BeInvade, false, true);
                    break;
            }

        }

        /// <summary>
        /// Builds only the journal; SetDelegateMissionInfo calls it for finished and working
        /// missions.
        /// </summary>
        void ShowWorkingMissionInfo(DelegateMissionInfo delMission)
        {
            ShowMissionJournalInfo(delMission);
        }

        /// <summary>
        /// Fills the fleet (process) and mission (completion) reward slots. A null or empty list
        /// hides that group's slots and shows its loss text instead. Otherwise slot i and its
        /// effect are shown while i is below the reward count: 3 rewards in 4 slots show slots 0 to
        /// 2 and hide slot 3, and rewards beyond the slot count are not shown.
        /// </summary>
        void ShowMissionRewardInfo(DelegateMissionInfo delMission, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (delMission.m_processRewardList==null|| delMission.m_processRewardList.Count == 0)
            {
                MissionFleetRewardGroup.SetActive(false);
                FleetRewardLoss.SetActive(true);
            }
            else
            {
                MissionFleetRewardGroup.SetActive(true);
                FleetRewardLoss.SetActive(false);
                FleetRewardGroupCtrl.SetToUIStateExtra("Show", false, true);
                for (int i = 0; i < m_fleetRewardIconList.Count; i++)
                {
                    int processRewardCount = delMission.m_processRewardList.Count;            
                    m_fleetRewardIconList[i].gameObject.SetActive(i < processRewardCount);
                    m_fleetRewardIconEffectList[i].gameObject.SetActive(i < processRewardCount);
                    if (i<processRewardCount)
                    {
                        ItemInfo itemInfo = delMission.m_processRewardList[i];
                        // The config object is looked up by item type and config ID and is passed
                        // with the bind flag and count to update the icon.
                        object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_type, itemInfo.m_configId);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_type, itemConfigData, itemInfo.m_isBind, false,
                            m_fleetRewardIconList[i], resDict, itemInfo.m_count);
                        // Attaching the ItemInfo lets click subscribers read the item from the
                        // icon they receive.
                        m_fleetRewardIconList[i].SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                    }

                }  
            }

            if (delMission.m_completeRewardList==null|| delMission.m_completeRewardList.Count==0)
            {
                MissionRewardGroup.SetActive(false);
                MissionRewardLoss.SetActive(true);
            }
            else
            {
                MissionRewardGroup.SetActive(true);
                MissionRewardLoss.SetActive(false);
                MissionRewardGroupCtrl.SetToUIStateExtra("Show", false, true);

                for (int i = 0; i < m_missionRewardIconList.Count; i++)
                {
                    int missionRewardCount = delMission.m_completeRewardList.Count;
                    m_missionRewardIconList[i].gameObject.SetActive(i < missionRewardCount);
                    m_missionRewardIconEffectList[i].gameObject.SetActive(i < missionRewardCount);
                    if (i<missionRewardCount)
                    {
                        ItemInfo itemInfo = delMission.m_completeRewardList[i];
                        object itemConfigData_TwoTimePlay = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_type, itemInfo.m_configId);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_type, itemConfigData_TwoTimePlay, itemInfo.m_isBind, false,
                            m_missionRewardIconList[i], resDict, itemInfo.m_count);
                        m_missionRewardIconList[i].SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                    }

                }    
            }

        }

        /// <summary>
        /// Rebuilds the journal in this order: start time and date, one entry per invasion event, a
        /// loss entry for each invasion that took items, an entry for a current invader, and the
        /// end message for finished missions. The state is read from m_delegateMission rather than
        /// the parameter, so SetDelegateMissionInfo must assign the field first.
        /// </summary>
        void ShowMissionJournalInfo(DelegateMissionInfo delMission)
        {
            DateTime startTime = delMission.m_startTime;

            MissionStartTime.text = StringFormatUtil.GetTimeStringFromDateTime(startTime);
            MissionStartDate.text = StringFormatUtil.GetDateStringFromDateTime(startTime);
                        
            // Old entries are detached before Destroy because Unity destroys objects only at the
            // end of the frame; detaching takes them out of the journal layout at once.
            if (m_invadeInfoUIList.Count > 0)
            {
                foreach (var invadeInfo in m_invadeInfoUIList)
                {
                    invadeInfo.gameObject.transform.SetParent(null);
                    GameObject.Destroy(invadeInfo.gameObject);
                }
                m_invadeInfoUIList.Clear();
            }

            GameObject goInvadeInfoUIPrefab = GetAssetInContainer<GameObject>(AssetName_InvadeInfoUIPrefab);

            // New entries are appended in record order after the existing journal children.
            if (delMission.m_invadeInfoList != null)
            foreach (var invadeInfo in delMission.m_invadeInfoList)
            {
                foreach (var eventInfo in invadeInfo.m_eventInfoList)
                {
                   GameObject goInvadeInfo= GameObject.Instantiate(goInvadeInfoUIPrefab);
                    goInvadeInfo.transform.SetParent(this.MissionJournalRoot.transform, false);
                    PrefabControllerCreater.CreateAllControllers(goInvadeInfo);
                    var invadeInfoUiController = goInvadeInfo.GetComponent<DelegateMissionInvadeInfoUIController>();
                    invadeInfoUiController.SetInvadeInfo(eventInfo);
                    invadeInfoUiController.RegisterUIEvent(OnInvadeInfoPlayerNameClick);
                    m_invadeInfoUIList.Add(invadeInfoUiController);
                }

                // A loss entry is added only when the invasion took items, and it carries the
                // invasion's end time.
                if (invadeInfo.m_lostDelegateItemList!=null && invadeInfo.m_lostDelegateItemList.Count>0)
                {
                    GameObject lostLiveInfoObj = GameObject.Instantiate(goInvadeInfoUIPrefab);
                    lostLiveInfoObj.transform.SetParent(this.MissionJournalRoot.transform, false);
                    PrefabControllerCreater.CreateAllControllers(lostLiveInfoObj);
                    var lostLiveInfoCtrl = lostLiveInfoObj.GetComponent<DelegateMissionInvadeInfoUIController>();
                    lostLiveInfoCtrl.SetLossEventLogInfo(invadeInfo.m_lostDelegateItemList, invadeInfo.m_endTime);
                    m_invadeInfoUIList.Add(lostLiveInfoCtrl);
                }
            }

            // While an invasion is ongoing, the current invader and the invasion's start time are
            // added as the newest entry.
            if (m_delegateMission.m_state == DelegateMissionState.Invading)
            {
                GameObject currentBeInvadeInfoObj = GameObject.Instantiate(goInvadeInfoUIPrefab);
                currentBeInvadeInfoObj.transform.SetParent(this.MissionJournalRoot.transform, false);
                PrefabControllerCreater.CreateAllControllers(currentBeInvadeInfoObj);
                var currentBeInvadeInfoCtrl = currentBeInvadeInfoObj.GetComponent<DelegateMissionInvadeInfoUIController>();
                currentBeInvadeInfoCtrl.SetInvadeInfo(m_delegateMission.m_currInvadingPlayerInfo,m_delegateMission.m_invadeStartTime);
                m_invadeInfoUIList.Add(currentBeInvadeInfoCtrl);
            }

            if (m_delegateMission.m_state == DelegateMissionState.Complete || m_delegateMission.m_state == DelegateMissionState.Cancel
                 || m_delegateMission.m_state == DelegateMissionState.CancelByPlayer)
            {
                // Moved to the last sibling so the end message follows every generated entry.
                MissionEndMsg.SetActive(true);
                MissionEndMsg.transform.SetAsLastSibling();
                DateTime endTime = delMission.m_completeTime;

                MissionEndTime.text = StringFormatUtil.GetTimeStringFromDateTime(endTime);
                MissionEndDate.text = StringFormatUtil.GetDateStringFromDateTime(endTime);
            }
            else
            {
                MissionEndMsg.SetActive(false);
            }                    
        }

        /// <summary>
        /// The journal and reward roots are mutually exclusive: true shows rewards, false the
        /// journal.
        /// </summary>
        public void ShowRewardOrJournal(bool showReward)
        {
            MissionJournalRoot.SetActive(!showReward);
            MissionRewardRoot.SetActive(showReward);
        }


        /// <summary>
        /// Linear scan of the destroyed-captain instance IDs; an empty list means no captain is
        /// marked destroyed.
        /// </summary>
        bool IsCaptainDestroyedInMission(DelegateMissionInfo mission, NpcCaptainInfo captain)
        {
            foreach (var instId in mission.m_destroyCaptainInstanceIdList)
            {
                if (instId == captain.GetInstanceId())
                {
                    return true;
                }
            }
            return false;
        }

        #region ButtonClick
        /// <summary>
        /// Forwards journal name clicks to subscribers; without a subscriber nothing happens.
        /// </summary>
        void OnInvadeInfoPlayerNameClick(PlayerSimpleInfo playerInfo)
        {
            if (EventOnInvadeInfoPlayerNameClick!=null)
            {
                EventOnInvadeInfoPlayerNameClick(playerInfo);
            }
        }

        /// <summary>
        /// Only forwards the click; the captain and ship lists are switched by whoever handles the
        /// event.
        /// </summary>
        void OnChangeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnChangeButtonClick!=null)
            {
                EventOnChangeButtonClick();
            }
        }

        /// <summary>
        /// Switches to the journal and swaps the button group so it offers the reward view instead,
        /// using the close variant in history mode. Subscribers are notified after the switch.
        /// </summary>
        void OnWatchJornalButtonClick(UIControllerBase ctrl)
        {
            ShowRewardOrJournal(false);
            ButtonGroupStateCtrl.SetToUIStateExtra(m_isHistory ? ButtonGroupState_WatchRewardAndClose : ButtonGroupState_ConfirmAndWatchReward, false, true);
            if (EventOnWatchJornalButtonClick != null)
            {
                EventOnWatchJornalButtonClick ();
            }
        }

        /// <summary>
        /// Mirror of the journal handler: returns to the reward view and the layout that offers the
        /// journal.
        /// </summary>
        void OnWatchRewardButtonClick(UIControllerBase ctrl)
        {           
            ShowRewardOrJournal(true);
            ButtonGroupStateCtrl.SetToUIStateExtra(m_isHistory ? ButtonGroupState_WatchLogAndClose : ButtonGroupState_ConfirmAndWatchJournal, false, true);
            if (EventOnWatchRewardButtonClick != null)
            {
                EventOnWatchRewardButtonClick ();
            }
        }

        /// <summary>
        /// Shared by all reward icons; the click is forwarded only when the sender carries a
        /// CommonItemIconUIController.
        /// </summary>
        void OnMissionRewardItemClick(UIControllerBase ctrl)
        {
            var itemIcon = ctrl.gameObject.GetComponent<CommonItemIconUIController>();
            if (itemIcon != null)
            {
                if (EventOnMissionRewardItemClick != null)
                {
                    EventOnMissionRewardItemClick(itemIcon);
                }
            }
        }
        #endregion
    }
}

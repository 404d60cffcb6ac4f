/*
 * Drives a hub screen made of facility panels under NormalGroup and guild panels under GuildGroup.
 * Each panel's root is bound by path to a CommonUIStateController that switches between the online
 * state, the offline state and a change animation. After OnBindFiledsCompleted caches the tech
 * rows, the template rows and a fixed pool of five fleet items, the owner calls the Enable methods
 * to set panels online or offline. It calls the Create…UnlockUIProcess methods to get serial UI
 * processes that play the change state and then settle online, and the Update and Set methods to
 * write data into texts, fill bars and pooled rows. Row pools grow by cloning a template, and the
 * update methods never shrink them; unused rows are only deactivated. The personal and guild
 * production views share one row pool and reparent its rows under their own lists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MotherShipUIController : UIControllerBase
    {
        /// <summary>
        /// State controller on this screen's own root, driven only by
        /// CreateMotherShipPanelShowProcess to switch between the normal and guild layouts.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        /// <summary>
        /// The same TechPanel node is bound twice, once as a state controller for its online,
        /// offline and change states and once as a clickable button; the other panels follow the
        /// same pairing.
        /// </summary>
        [AutoBind("./NormalGroup/TechPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TechPanelUIStateCtrl;

        [AutoBind("./NormalGroup/TechPanel", AutoBindAttribute.InitState.NotInit, false)]
        public Button TechPanelButton;

        [AutoBind("./NormalGroup/TechPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button TechPanelOffLineButton;

        /// <summary>
        /// Holds one row per running tech upgrade plus the title item. The setup and update loops
        /// stop at childCount - 1 because UpdateTechPanelInfo keeps the title as the last child.
        /// </summary>
        [AutoBind("./NormalGroup/TechPanel/BGImages/StudyingQueueingGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StudyingQueueingGroup;

        [AutoBind("./NormalGroup/TechPanel/BGImages/StudyingQueueingGroup/AlignmentTitle/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StudyingQueueingValueText;

        [AutoBind("./NormalGroup/TechPanel/BGImages/StudyingQueueingGroup/AlignmentTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StudyingQueueingTitleItem;

        /// <summary>
        /// Cached Text, Text and Image of each tech row: name, remaining time and progress bar. Its
        /// index i matches the row at child i while the title stays last, and GetTechUpgradeItem
        /// appends to it when more rows are needed.
        /// </summary>
        private List<ZendaNex.Runtime.Turple<Text, Text, Image>> m_techUpgradingUIItemList = new List<Turple<Text, Text, Image>>();

        [AutoBind("./NormalGroup/ItemStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStoreUIStateCtrl;

        [AutoBind("./NormalGroup/ItemStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public Button ItemStorePanelButton;

        [AutoBind("./NormalGroup/ItemStorePanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button ItemStorePanelOffLineButton;

        /// <summary>
        /// Filled image whose fillAmount is set to the used/capacity ratio in
        /// UpdateItemStorePanelInfo.
        /// </summary>
        [AutoBind("./NormalGroup/ItemStorePanel/BGImages/ItemStoreCapacity/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ItemStoreProgressBar;

        [AutoBind("./NormalGroup/ItemStorePanel/BGImages/ItemStoreCapacity/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemStoreCapacityValue;

        [AutoBind("./NormalGroup/CrewDormitoryPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrewDormitoryUIStateCtrl;

        [AutoBind("./NormalGroup/CrewDormitoryPanel", AutoBindAttribute.InitState.NotInit, false)]
        public Button CrewDormitoryPanelButton;

        [AutoBind("./NormalGroup/CrewDormitoryPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button CrewDormitoryPanelOffLineButton;

        [AutoBind("./NormalGroup/CrewDormitoryPanel/BGImages/CrewNumberGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DormitoryNunberText;

        /// <summary>
        /// Shown only when the destroyed-ship count passed to UpdateCrewDormitoryPanel is above
        /// zero.
        /// </summary>
        [AutoBind("./NormalGroup/CrewDormitoryPanel/BGImages/MaintainGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DormitoryMaintainShipItem;

        [AutoBind("./NormalGroup/CrewDormitoryPanel/BGImages/MaintainGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DormitoryMaintainShipNumberText;

        [AutoBind("./NormalGroup/HangarPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController HangarUIStateCtrl;

        [AutoBind("./NormalGroup/HangarPanel", AutoBindAttribute.InitState.NotInit, false)]
        public Button HangarPanelButton;

        [AutoBind("./NormalGroup/HangarPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button HangarPanelOffLineButton;

        [AutoBind("./NormalGroup/HangarPanel/BGImages/HangarCapacityValue", AutoBindAttribute.InitState.NotInit, false)]
        public Text HangarCapacityValue;

        [AutoBind("./NormalGroup/BuildingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BuildingPanelStateCtrl;

        [AutoBind("./NormalGroup/BuildingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public Button BuildingPanelButton;

        [AutoBind("./NormalGroup/BuildingPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button BuildingPanelOffLineButton;

        [AutoBind("./NormalGroup/BuildingPanel/BGImages/productionGroup/ProductionTitle/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProduceingLineCount;

        /// <summary>
        /// Template row that already exists in the scene: its controller is the first entry of
        /// m_producingLineItemCtrlList, and extra production rows are cloned from it.
        /// </summary>
        [AutoBind("./NormalGroup/BuildingPanel/BGImages/productionGroup/ProductionList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ProduceLineItem;

        [AutoBind("./NormalGroup/BuildingPanel/BGImages/productionGroup/ProductionTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ProduceTitleItem;

        [AutoBind("./NormalGroup/CrackPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackPanelStateCtrl;

        [AutoBind("./NormalGroup/CrackPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CrackPanelButton;

        [AutoBind("./NormalGroup/CrackPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public Button CrackPanelOffLineButton;

        /// <summary>
        /// Switched to "Normal" when no cracked box is waiting and to "Color" otherwise.
        /// </summary>
        [AutoBind("./NormalGroup/CrackPanel/BGImages/ReadyGet", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackReadyGetStateCtrl;

        [AutoBind("./NormalGroup/CrackPanel/BGImages/ReadyGet/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackReadyGetCountText;

        /// <summary>
        /// Switched to "Red" when the crack queue is empty and to "Normal" otherwise.
        /// </summary>
        [AutoBind("./NormalGroup/CrackPanel/BGImages/CrackCapacity", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CrackCapacityStateCtrl;

        [AutoBind("./NormalGroup/CrackPanel/BGImages/CrackCapacity/CrackGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackCapacityText;

        [AutoBind("./NormalGroup/CrackPanel/BGImages/CrackCapacity/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackTimeText;

        /// <summary>
        /// Same node as CrackCapacityStateCtrl, bound as a Transform so that setup can search its
        /// children for ProgressBar_1 to ProgressBar_6 and the BGImage backgrounds.
        /// </summary>
        [AutoBind("./NormalGroup/CrackPanel/BGImages/CrackCapacity", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ProgressBarParentNode;

        [AutoBind("./NormalGroup/DelegateMissonPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DelegateMissonUIStateCtrl;

        [AutoBind("./NormalGroup/DelegateMissonPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DelegateMissonPanelButton;

        [AutoBind("./NormalGroup/DelegateMissonPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DelegateMissonPaneOffLineStatelButton;

        [AutoBind("./NormalGroup/DelegateMissonPanel/BGImages/DispatchImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DelegateMissonRecordButton;

        /// <summary>
        /// Parent of the five fleet items instantiated in OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./NormalGroup/DelegateMissonPanel/BGImages/FleetGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DelegateMissionFleetGroup;

        [AutoBind("./NormalGroup/DelegateMissonPanel/BGImages/NoItemText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoDelegateMissionFleetText;

        [AutoBind("./NormalGroup/DelegateMissonPanel/BGImages/AlignmentTitle/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DelegateMissionValueText;

        [AutoBind("./NormalGroup/ExploitPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DevelopmentStateCtrl;

        [AutoBind("./NormalGroup/ExploitPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DevelopmentButton;

        [AutoBind("./NormalGroup/ExploitPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DevelopmentOffLineStateButton;

        [AutoBind("./GuildGroup/GuildStrategyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildStrategyStateCtrl;

        [AutoBind("./GuildGroup/GuildStrategyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildStrategyButton;

        [AutoBind("./GuildGroup/GuildStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildStoreStateCtrl;

        [AutoBind("./GuildGroup/GuildStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildStoreButton;

        [AutoBind("./GuildGroup/GuildArmamentOrderPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildArmamentOrderStateCtrl;

        [AutoBind("./GuildGroup/GuildArmamentOrderPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildArmamentOrderButton;

        [AutoBind("./GuildGroup/GuildArmamentOrderPanel/BGImages/ReadyGet/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_GuildArmamentOrderText;

        [AutoBind("./GuildGroup/GuildWarDamageReportPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildWarDamageReportStateCtrl;

        [AutoBind("./GuildGroup/GuildWarDamageReportPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildWarDamageReportButton;

        [AutoBind("./GuildGroup/GuildWarDamageReportPanel/BGImages/MaintainGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_GuildWarValueText;

        [AutoBind("./GuildGroup/GuildGalaxyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildGalaxyStateCtrl;
 
        [AutoBind("./GuildGroup/GuildGalaxyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildGalaxyButton;

        /// <summary>
        /// Template star item: its controller seeds m_galaxyItemCtrlList and further items are
        /// cloned next to it.
        /// </summary>
        [AutoBind("./GuildGroup/GuildGalaxyPanel/BGImages/StarGroup/StarList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_GuildGalaxyItemObj;

        [AutoBind("./GuildGroup/GuildProducePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildProduceStateCtrl;

        [AutoBind("./GuildGroup/GuildProducePanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildProduceButton;

        /// <summary>
        /// Title row of the guild production list. Its parent is where SetGuildProduceInfo places
        /// the shared production rows, and it is moved to the end after they are placed.
        /// </summary>
        [AutoBind("./GuildGroup/GuildProducePanel/BGImages/productionGroup/ProductionTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_GuildProduceAboveTextObj;

        [AutoBind("./GuildGroup/GuildProducePanel/BGImages/productionGroup/ProductionTitle/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_GuildProduceAboveText;

        [AutoBind("./GuildGroup/GuildFlagshipManagementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_GuildFlagshipManagementStateCtrl;

        [AutoBind("./GuildGroup/GuildFlagshipManagementPanel/BGImages/OffLineState", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildFlagshipManagementOfflineButton;

        /// <summary>
        /// Bound on the same node as m_GuildFlagshipManagementStateCtrl, whose online or offline
        /// state is chosen in SetGuildFlagshipManagementInfo from slot count and guild permissions.
        /// </summary>
        [AutoBind("./GuildGroup/GuildFlagshipManagementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_GuildFlagshipManagementButton;

        [AutoBind("./GuildGroup/GuildFlagshipManagementPanel/BGImages/AlignmentTitle/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_GuildFlagshipManagementInfoText;

        [AutoBind("./GuildGroup/GuildFlagshipManagementPanel/BGImages/DispatchText", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_guildFlagShipOptLogButton;

        [AutoBind("./TopPanel/Announcement/AnnouncementText/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text AnnouncementText;

        /// <summary>
        /// Its first state entry's first tween is rewritten by SetAnnouncementTextInfo to scroll
        /// the text across the bar.
        /// </summary>
        [AutoBind("./TopPanel/Announcement/AnnouncementText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AnnouncementTextStateCtrl;

        [AutoBind("./TopPanel/Announcement", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AnnouncementGameObject;

        [AutoBind("./TopPanel/Announcement", AutoBindAttribute.InitState.NotInit, false)]
        public Button AnnouncementButton;

        /// <summary>
        /// Fixed pool of five fleet items created in setup. UpdateDelegateMissionPanelInfo shows at
        /// most this many missions, and Clear empties it.
        /// </summary>
        private List<DelegateMissionFleetItemUIController> m_delegateMissionFleetList = new List<DelegateMissionFleetItemUIController>();
        /// <summary>
        /// Shared by UpdateProducePanelInfo and SetGuildProduceInfo. Whichever runs last owns the
        /// rows, since each one reparents them under its own list.
        /// </summary>
        private List<MotherShipProduceLineItemUIController> m_producingLineItemCtrlList = new List<MotherShipProduceLineItemUIController>();
        /// <summary>
        /// Grows on demand in SetGuildGalaxy; it starts with the template item's controller.
        /// </summary>
        private List<MotherShipGalaxyItemUIController> m_galaxyItemCtrlList = new List<MotherShipGalaxyItemUIController>();


        /// <summary>
        /// Name of the fleet item prefab looked up with GetAssetInContainer during setup.
        /// </summary>
        protected string AssetName_FleetItemPrefab = "DelegateMissionFleetItem";

        /// <summary>
        /// Names of the three panel states used by every Enable and Unlock method; a change is
        /// always followed by a switch to online.
        /// </summary>
        protected const string PanelState_PanelOnLine = "PanelOnLine";
        protected const string PanelState_PanelOffLine = "PanelOffLine";
        protected const string PanelState_PanelChange = "PanelChange";

        protected string MotherShipUIState_PanelOpen = "PanelOpen";
        protected string MotherShipUIState_PanelClose = "PanelClose";

        /// <summary>
        /// Rich-text format for "current/max" counters, in which only the first value gets a color.
        /// With 2 and 5 it yields the colored 2 followed by "/5".
        /// </summary>
        protected const string QueneValueString = "<color=#fcb50fFF>{0}</color>/{1}";
        /// <summary>
        /// Denominator shown in the tech queue counter. UpdateTechPanelInfo does not limit the rows
        /// it shows to this value.
        /// </summary>
        protected const int TechLineMax = 1;

        /// <summary>
        /// The six crack progress bars, ProgressBar_1 to ProgressBar_6 in that order, with index 0
        /// being bar 1.
        /// </summary>
        private List<Image> ProgressBarList = new List<Image>();
        /// <summary>
        /// Background objects under the crack capacity node whose names start with "BGImage", in
        /// child order; SetProgressBarListFillAmount hides those past the available slot count.
        /// </summary>
        private List<GameObject> ProgressBGList = new List<GameObject>();
        /// <summary>
        /// Runs once after the AutoBind fields are filled. It caches the existing rows, seeds the
        /// row pools with their templates, builds the fleet pool and collects the crack bars, so
        /// every update method depends on it having run.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so that the base setup sees it.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // Every child but the last is treated as a tech row: it is hidden and its NameText,
            // ValueText and ProgressBar parts are cached. If a child lacks one of them, Find
            // returns null and the GetComponent call on it throws.
            for (int i = 0; i < StudyingQueueingGroup.transform.childCount - 1; i++)
            {
                GameObject queueItemObj = StudyingQueueingGroup.transform.GetChild(i).gameObject;
                queueItemObj.gameObject.SetActive(false);
                Text nameText = queueItemObj.transform.Find("NameText").gameObject.GetComponent<Text>();
                Text valueText = queueItemObj.transform.Find("ValueText").gameObject.GetComponent<Text>();
                Image progressBar = queueItemObj.transform.Find("ProgressBar").gameObject.GetComponent<Image>();

                m_techUpgradingUIItemList.Add(new Turple<Text, Text, Image>(nameText, valueText, progressBar));
            }

            // The template row gets its controllers created here; it then serves as the first
            // pooled production row.
            PrefabControllerCreater.CreateAllControllers(ProduceLineItem);
            MotherShipProduceLineItemUIController motherShipProduceLineItemUIController = ProduceLineItem.GetComponent<MotherShipProduceLineItemUIController>();
            m_producingLineItemCtrlList.Add(motherShipProduceLineItemUIController);
            
            PrefabControllerCreater.CreateAllControllers(m_GuildGalaxyItemObj);
            MotherShipGalaxyItemUIController motherShipGalaxyItemUIController = m_GuildGalaxyItemObj.GetComponent<MotherShipGalaxyItemUIController>();
            m_galaxyItemCtrlList.Add(motherShipGalaxyItemUIController);



            // Five fleet items are created whatever the mission limit is. Each is parented with
            // worldPositionStays false so it takes the group's layout, and each forwards its
            // clicks through OnDelegateMissionFleetItemClick.
            GameObject fleetItemObject = GetAssetInContainer<GameObject>(AssetName_FleetItemPrefab);
            for (int i = 0; i < 5; i++)
            {
                GameObject fleetItemObj = Instantiate(fleetItemObject);
                fleetItemObj.transform.SetParent(DelegateMissionFleetGroup.transform, false);

                PrefabControllerCreater.CreateAllControllers(fleetItemObj);
                DelegateMissionFleetItemUIController ctrl = fleetItemObj.GetComponent<DelegateMissionFleetItemUIController>();

                m_delegateMissionFleetList.Add(ctrl);
                ctrl.EventOnItemClick += OnDelegateMissionFleetItemClick;
            }

            // All fleet items start hidden until UpdateDelegateMissionPanelInfo fills them.
            foreach (var item in m_delegateMissionFleetList)
            {
                item.gameObject.SetActive(false);
            }

            // The announcement bar starts hidden, while its text object is kept active so that
            // SetAnnouncementTextInfo only has to toggle the bar.
            AnnouncementGameObject.gameObject.SetActive(false);
            AnnouncementText.gameObject.SetActive(true);

            // The names ProgressBar_1 to ProgressBar_6 are searched recursively. A missing one
            // leaves FindInChildren with nothing to return, and the GetComponent call fails there.
            for (int i = 1; i <= 6; ++i)
            {
                ProgressBarList.Add(ProgressBarParentNode.FindInChildren("ProgressBar_" + i, true).GetComponent<Image>());
            }
            // Only direct children whose names start with "BGImage" count as backgrounds, kept in
            // child order.
            for (int i = 0; i < ProgressBarParentNode.childCount; ++i)
            {
                if (ProgressBarParentNode.GetChild(i).name.StartsWith("BGImage"))
                {
                    ProgressBGList.Add(ProgressBarParentNode.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// Unsubscribes and clears each fleet item before dropping the pool, then lets the base
        /// class clean up. The other row lists are not touched here.
        /// </summary>
        public override void Clear()
        {
            foreach (var item in m_delegateMissionFleetList)
            {
                item.EventOnItemClick -= OnDelegateMissionFleetItemClick;
                item.Clear();
            }

            m_delegateMissionFleetList.Clear();

            base.Clear();
        }

        public void StartEnterAnimation()
        {
        }

        #region 宿舍
        /// <summary>
        /// Switches the panel between its online and offline states; the change animation is left
        /// to the unlock process.
        /// </summary>
        public void EnableCrewDormitoryPanel(bool enable)
        {
            if (enable)
            {
                CrewDormitoryUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                CrewDormitoryUIStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);
            }
        }

        /// <summary>
        /// Wraps UnlockCrewDormitoryPanel in a serial executor process, so a caller can queue the
        /// unlock animation with other UI processes.
        /// </summary>
        public UIProcess CreateCrewDormitoryPanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockCrewDormitoryPanel);
        }

        /// <summary>
        /// Plays the change state and, when its callback fires, settles the panel online before
        /// reporting the result to onEnd. It passes true as the third argument, where most other
        /// unlock methods here pass false.
        /// </summary>
        protected void UnlockCrewDormitoryPanel(Action<bool> onEnd)
        {
            CrewDormitoryUIStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, true,

                (bool res) =>
                {
                    CrewDormitoryUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });


        }

        /// <summary>
        /// Writes crew as "current/capacity", for example 12 and 20 give "12/20". The maintain
        /// group shows only when destoryShipCount is positive, though its text is set in every
        /// case.
        /// </summary>
        public void UpdateCrewDormitoryPanel(int currCrewCount, int crewStoreCapacity, int destoryShipCount)
        {
            DormitoryNunberText.text = string.Format("{0}/{1}", currCrewCount, crewStoreCapacity);

            DormitoryMaintainShipItem.gameObject.SetActive(destoryShipCount > 0);
            DormitoryMaintainShipNumberText.text = destoryShipCount.ToString();
        }
        #endregion

        #region 机库

        public void EnableShipHangarPanel(bool enable)
        {
            if (enable)
            {
                HangarUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                HangarUIStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);
            }
        }

        public UIProcess CreateShipHangarPanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockShipHangarPanel);
        }

        /// <summary>
        /// Same sequence as the other unlocks: change state, then online in the callback, then
        /// onEnd with the result if one was given.
        /// </summary>
        protected void UnlockShipHangarPanel(Action<bool> onEnd)
        {
            HangarUIStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {

                    HangarUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });

        }

        /// <summary>
        /// Formats the used and total hangar slots as "used/total", for example "3/8".
        /// </summary>
        public void UpdateShipHangarPanelInfo(ulong usedSlotCount, int slotCapacity)
        {
            HangarCapacityValue.text = string.Format("{0}/{1}", usedSlotCount, slotCapacity);
        }

        #endregion
        #region 物品仓库
        public void EnableItemStorePanel(bool enable)
        {
            if (enable)
            {
                ItemStoreUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                ItemStoreUIStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);
            }
        }

        public UIProcess CreateItemStoreUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockItemStorePanel);
        }

        protected void UnlockItemStorePanel(Action<bool> onEnd)
        {
            ItemStoreUIStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {
                    ItemStoreUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        /// <summary>
        /// The ratio is computed in float because usedCount is multiplied by 1f first. For example,
        /// 30 of 120 gives a fillAmount of 0.25 and the text "30/120".
        /// </summary>
        public void UpdateItemStorePanelInfo(ulong usedCount, ulong capacity){
            ItemStoreProgressBar.fillAmount = usedCount * 1f / capacity;
            ItemStoreCapacityValue.text = string.Format("{0}/{1}", usedCount, capacity);
        }
        #endregion


        #region 派遣任务

        /// <summary>
        /// Going offline also hides the empty-list text and every fleet item, so no stale mission
        /// rows stay visible on an offline panel.
        /// </summary>
        public void EnableDelegateMissionPanel(bool enable)
        {
            if (enable)
            {
                DelegateMissonUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                DelegateMissonUIStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);

                NoDelegateMissionFleetText.gameObject.SetActive(false);
                for (int i=0;i<m_delegateMissionFleetList.Count;++i) {
                    m_delegateMissionFleetList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each of these factories wraps the matching Unlock method in a serial executor process.
        /// </summary>
        public UIProcess CreateDelegateMissionUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockDelegateMission);
        }

        public UIProcess CreateGuildStrategyMissionUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockGuildStrategyMission);
        }

        public UIProcess CreateGuildGalaxyMissionUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockGuildGalaxyMission);
        }

        public UIProcess CreateGuildProduceMissionUnlockUIProcess(){
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockGuildProduceMission);
        }

        public UIProcess CreateGuildFlagshipManagementMissionUnlockUIProcess(){
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockGuildFlagshipManagementMission);
        }

        /// <summary>
        /// Plays the change state on the mission panel, then sets it online and passes the
        /// animation result to onEnd.
        /// </summary>
        protected void UnlockDelegateMission(Action<bool> onEnd)
        {
            DelegateMissonUIStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {
                    DelegateMissonUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });


        }

        /// <summary>
        /// The guild Unlock methods repeat the same change-then-online sequence on their own state
        /// controllers.
        /// </summary>
        protected void UnlockGuildStrategyMission(Action<bool> onEnd){
            m_GuildStrategyStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,
                (bool res) =>
                {
                    m_GuildStrategyStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        protected void UnlockGuildGalaxyMission(Action<bool> onEnd){
            m_GuildGalaxyStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,
                (bool res) =>
                {
                    m_GuildGalaxyStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        protected void UnlockGuildProduceMission(Action<bool> onEnd){
            m_GuildProduceStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,
                (bool res) =>
                {
                    m_GuildProduceStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        protected void UnlockGuildFlagshipManagementMission(Action<bool> onEnd){
            m_GuildFlagshipManagementStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,
                (bool res) =>
                {
                    m_GuildFlagshipManagementStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }


        /// <summary>
        /// Fills pooled fleet items in list order and hides the rest. With three missions, items 0
        /// to 2 are shown and items 3 and 4 are hidden; missions past the fifth are not shown. The
        /// counter pairs the list count with the maximum the delegate-mission logic block computes.
        /// </summary>
        public void UpdateDelegateMissionPanelInfo(List<LBDelegateMission> missionList, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < m_delegateMissionFleetList.Count; i++)
            {
                if (i >= missionList.Count)
                {
                    m_delegateMissionFleetList[i].gameObject.SetActive(false);
                    continue;
                }

                m_delegateMissionFleetList[i].gameObject.SetActive(true);
                m_delegateMissionFleetList[i].SetDelegateMissionFleetInfo(missionList[i], resDict);
            }

            // The placeholder text is shown only when the list is empty.
            NoDelegateMissionFleetText.gameObject.SetActive(missionList.Count == 0);
            DelegateMissionValueText.text = string.Format(QueneValueString, missionList.Count, PlayerCtx.GetLBDelegateMission().CalcDelegateMissionCountMax());
        }


        #endregion
        #region 科技研究
        /// <summary>
        /// Switches the tech panel between its online and offline states.
        /// </summary>
        public void EnableTechPanel(bool isOnLine)
        {
            if(isOnLine){
                TechPanelUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            } else{
                TechPanelUIStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);
            }
        }

        public UIProcess CreateTechPanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockTechPanel);
        }

        /// <summary>
        /// Change state first, then online once it finishes, then onEnd with the result.
        /// </summary>
        protected void UnlockTechPanel(Action<bool> onEnd)
        {
            TechPanelUIStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {

                    TechPanelUIStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });


        }

        /// <summary>
        /// Fills one row per upgrade in list order, taking cached rows or cloning new ones through
        /// GetTechUpgradeItem. It then keeps the title last and hides the rows past the list.
        /// </summary>
        public void UpdateTechPanelInfo(List<TechUpgradeInfo> techUpInfoList)
        {
            if (techUpInfoList.Count > 0)
            {
                for(int i = 0; i< techUpInfoList.Count; i++)
                {
                    var UpgradeItem = GetTechUpgradeItem(i);
                    UnityUtil.SetGameObjectActive(StudyingQueueingGroup.transform.GetChild(i).gameObject, true);

                    // The tech name is looked up by id, then cut to the configured length with
                    // "..." appended.
                    var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techUpInfoList[i].m_id);

                    UpgradeItem.Elem1.text = (StringFormatUtil
                    .GetAbbreviativeString(
                    GameManager.Instance.StringTableManager
                    .GetStringInDefaultStringTable(techInfo.NameStrKey),
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_TechNameLengthInMotherShipPanel).Value, "..."));

                    // When the end time is still ahead, the text shows time left and the bar shows
                    // elapsed share. Time left is measured to m_endTime, but the total span runs
                    // from m_startTime to m_originalEndTime. For example, 40 s left over a 100 s
                    // original span gives 1 - 40/100 = 0.6.
                    if (techUpInfoList[i].m_endTime > PlayerCtx.GetCurrServerTime())
                    { 
                        UpgradeItem.Elem2.text = StringFormatUtil.ConvertTimpSpanToString(techUpInfoList[i].m_endTime.Subtract(PlayerCtx.GetCurrServerTime()));


                        float Schedule = 1 - (float)(techUpInfoList[i].m_endTime.Subtract(PlayerCtx.GetCurrServerTime())).TotalSeconds / (float)(techUpInfoList[i].m_originalEndTime.Subtract(techUpInfoList[i].m_startTime)).TotalSeconds;
                        UpgradeItem.Elem3.fillAmount = Schedule;
                    }
                    else{
                        UpgradeItem.Elem2.text = "00:00:00";
                        UpgradeItem.Elem3.fillAmount = 1;
                    }
                }
            }

            // Keeps the title as the last child so that childCount - 1 keeps counting only rows.
            StudyingQueueingTitleItem.transform.SetAsLastSibling();

            // Hides every row from index Count up to the row before the title. An empty list
            // therefore hides all rows.
            for(var i = techUpInfoList.Count; i<StudyingQueueingGroup.transform.childCount - 1; i++)
            {
                UnityUtil.SetGameObjectActive(StudyingQueueingGroup.transform.GetChild(i).gameObject, false);
            }
            // The denominator is the constant TechLineMax, not the number of rows.
            StudyingQueueingValueText.text = string.Format(QueneValueString, techUpInfoList.Count, TechLineMax);
        }

        #endregion

        #region 奇点裂隙
        /// <summary>
        /// Switches the crack panel between its online and offline states.
        /// </summary>
        public void EnableCrackPanel(bool enable)
        {
            if (enable)
            {
                CrackPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                CrackPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);
            }
        }

        public UIProcess CreateCrackPanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockCrackPanel);
        }

        /// <summary>
        /// Like the dormitory unlock, this passes true as the third argument to the change state
        /// before settling online.
        /// </summary>
        protected void UnlockCrackPanel(Action<bool> onEnd)
        {
            CrackPanelStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, true,
                (bool res) =>
                {
                    CrackPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }

        /// <summary>
        /// A null logic block leaves the panel as it was. Otherwise the method writes the
        /// ready-to-collect count, the queue counter, the total remaining time and the six bars.
        /// </summary>
        public void UpdateCrackPanelInfo(LogicBlockCrackBase lbCrack)
        {
            if (lbCrack == null)
            {
                return;
            }
            // The number of boxes already cracked both fills the counter and sets how many bars
            // are drawn as finished.
            int allCrackedCount = lbCrack.GetCrackedBoxList().Count;
            CrackReadyGetCountText.text = allCrackedCount.ToString();
            CrackReadyGetStateCtrl.SetToUIStateExtra(allCrackedCount == 0 ? "Normal" : "Color", false, false);

            var slotInfo = lbCrack.GetCrackSlotInfo();

            // The number of queued item indices is shown against m_availableSlotCount as
            // "queued/available".
            int allSlotCount = slotInfo.m_inQueueItemIndexList.Count;
            CrackCapacityText.text = string.Format(QueneValueString, allSlotCount, slotInfo.m_availableSlotCount);
            CrackCapacityStateCtrl.SetToUIStateExtra(allSlotCount == 0 ? "Red" : "Normal", false, true);
            if (allSlotCount > 0)
            {
                // For the item in progress, the bar fraction is elapsed/(end - start). For
                // example, 30 s into a 120 s crack gives 0.25, while the text shows the remaining
                // time of the whole queue.
                var currentTime = PlayerCtx.GetCurrServerTime();
                if (slotInfo.m_endTime > currentTime)
                {
                    CrackTimeText.text = StringFormatUtil.ConvertTimpSpanToString(GetAllRemainingTime(slotInfo));
                    var schedule = (float)(currentTime.Subtract(slotInfo.m_startTime).TotalSeconds) / (float)(slotInfo.m_endTime.Subtract(slotInfo.m_startTime).TotalSeconds);
                    SetProgressBarListFillAmount(slotInfo.m_availableSlotCount, allCrackedCount, schedule);
                }
                else
                {
                    // A finished current item shows zero time and a full bar at the current
                    // position.
                    CrackTimeText.text = "00:00:00";
                    SetProgressBarListFillAmount(slotInfo.m_availableSlotCount, allCrackedCount, 1);
                }
            }else if(allSlotCount == 0){
                SetProgressBarListFillAmount(slotInfo.m_availableSlotCount, 0, 0);
            }
        }

        /// <summary>
        /// Adds the current item's remaining time to the full crack cost of every queued item after
        /// the first. Index 0 is the one in progress and is counted only by its remaining time. For
        /// example, 90 s left plus queued costs of 600 s and 300 s gives 990 s.
        /// </summary>
        private TimeSpan GetAllRemainingTime(CrackSlotInfo crackSlotInfo)
        {
            TimeSpan timeSpan = crackSlotInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime());
            for (int i = 1; i < crackSlotInfo.m_inQueueItemIndexList.Count; i++)
            {
                int itemIndex = crackSlotInfo.m_inQueueItemIndexList[i];
                // Each queued index is resolved through the client item store, and its crack box
                // config supplies CrackTimeCost in seconds.
                LBStoreItem lbItem = (PlayerCtx.GetLBItemStore() as ProjectX.Common.Client.LogicBlockItemStoreClient).GetItemByIndex(itemIndex);
                var crackBoxInfo = lbItem.GetConfigInfo<ConfigDataCrackBoxInfo>();

                timeSpan += new TimeSpan(0, 0, 0, crackBoxInfo.CrackTimeCost);
            }

            return timeSpan;
        }

        /// <summary>
        /// Draws the first alreadyDoneCount bars blue and full, the next bar yellow at progress,
        /// and every bar after it empty. It then hides backgrounds from index count onward.
        /// alreadyDoneCount has to stay below the six bars, since the yellow bar is indexed
        /// directly.
        /// </summary>
        private void SetProgressBarListFillAmount(int count, int alreadyDoneCount, float progress)
        {
            int i = 0;
            for (; i < alreadyDoneCount; ++i)
            {
                (ProgressBarList[i]).GetComponent<CommonUIStateController>().SetToUIStateExtra("Blue", false, true);
                ProgressBarList[i].fillAmount = 1;
            }
            // Example: done 2 and progress 0.5 give bars 0 and 1 blue and full, bar 2 yellow and
            // half full, and bars 3 to 5 empty.
            if(alreadyDoneCount >= 0){
                (ProgressBarList[alreadyDoneCount]).GetComponent<CommonUIStateController>().SetToUIStateExtra("Yellow", false, true);
                ProgressBarList[alreadyDoneCount].fillAmount = progress;
            }
            i = alreadyDoneCount + 1;
            for (; i < ProgressBarList.Count; ++i)
            {
                ProgressBarList[i].fillAmount = 0;
            }
            // Backgrounds are only ever deactivated here; with count 4, indices 4 and up are
            // hidden.
            i = count;
            for (; i < ProgressBGList.Count; ++i)
            {
                ProgressBGList[i].SetActive(false);
            }
        }
        #endregion

        #region 军队生产
        /// <summary>
        /// Going offline also resets the counter to "0/0" and hides the title and every pooled
        /// production row.
        /// </summary>
        public void EnableProducePanel(bool enable)
        {

            if (enable)
            {
                BuildingPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
            }
            else
            {
                BuildingPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOffLine);

                ProduceingLineCount.text = string.Format("{0}/{1}", 0, 0);
                ProduceTitleItem.gameObject.SetActive(false);
                for(int i=0;i<m_producingLineItemCtrlList.Count;++i){
                    m_producingLineItemCtrlList[i].gameObject.SetActive(false);
                }
            }
        }

        public UIProcess CreateProducePanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockProducePanel);
        }

        /// <summary>
        /// Plays the change state on the building panel, then sets it online and reports to onEnd.
        /// </summary>
        protected void UnlockProducePanel(Action<bool> onEnd)
        {
            BuildingPanelStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {

                    BuildingPanelStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });


        }

        /// <summary>
        /// Splits the lines into those still producing and those complete as of the current server
        /// time. Lines in neither state are left out of the rows but still count in the total.
        /// </summary>
        public void UpdateProducePanelInfo(List<LBProductionLine> produceLineList)
        {
            List<LBProductionLine> sortList = new List<LBProductionLine>();

            List<LBProductionLine> completeList = new List<LBProductionLine>();
            List<LBProductionLine> notCompleteList = new List<LBProductionLine>();


            DateTime dateTime = PlayerCtx.GetCurrServerTime();

            foreach (LBProductionLine item in produceLineList)
            {
                if (item.IsProductionComplete(dateTime))
                {
                    completeList.Add(item);
                }
                else if (item.IsProducting(dateTime))
                {
                    notCompleteList.Add(item);
                }
            }

            // Lines still producing are ordered by ascending progress from
            // CommonUIUtil.GetProduceProcess, so the least advanced comes first.
            notCompleteList.Sort((LBProductionLine a, LBProductionLine b) =>
            {
                float processA = CommonUIUtil.GetProduceProcess(a.GetStartTime(), a.GetEndTime(), 0);
                float processB = CommonUIUtil.GetProduceProcess(b.GetStartTime(), b.GetEndTime(), 0);

                if (processA == processB)
                {
                    return 0;
                }
                else
                {
                    return (processA < processB) ? -1 : 1;
                }
            });


            // Complete lines are ordered by start time with the latest start first.
            completeList.Sort((LBProductionLine a, LBProductionLine b) =>
            {
                if (a.GetStartTime() == b.GetStartTime())
                {
                    return 0;
                }
                else
                {
                    return (a.GetStartTime() > b.GetStartTime()) ? -1 : 1;
                }
            });

            // Producing lines come before complete ones; SetGuildProduceInfo uses the opposite
            // order.
            sortList.AddRange(notCompleteList);
            sortList.AddRange(completeList);

            // Shows "listed/total". For example, four lines with one idle give a colored 3
            // followed by "/4".
            ProduceingLineCount.text = string.Format(QueneValueString, sortList.Count, produceLineList.Count);

            // The pool is grown by cloning the template row until it has one row per listed line;
            // rows are never destroyed here.
            if (m_producingLineItemCtrlList.Count < sortList.Count)
            {
                var changeCount = sortList.Count - m_producingLineItemCtrlList.Count;
                for (int i = 0; i < changeCount; ++i)
                {
                    GameObject tempGo = Instantiate(ProduceLineItem);
                    tempGo.transform.SetParent(ProduceLineItem.transform.parent, false);
                    m_producingLineItemCtrlList.Add(tempGo.GetComponent<MotherShipProduceLineItemUIController>());
                }
            }

            // Listed rows are updated, moved under the personal production list and shown. This
            // reparenting takes back any rows SetGuildProduceInfo placed in the guild list, and
            // leftover rows are hidden.
            for (int i = 0; i < m_producingLineItemCtrlList.Count; i++)
            {
                if (i < sortList.Count)
                {
                    m_producingLineItemCtrlList[i].UpdateProduceLineItemSimpleInfo(sortList[i]);
                    m_producingLineItemCtrlList[i].transform.SetParent(ProduceTitleItem.transform.parent, false);
                    m_producingLineItemCtrlList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_producingLineItemCtrlList[i].gameObject.SetActive(false);

                }
            }
            // The title is moved after the rows so it stays the last sibling.
            ProduceTitleItem.transform.SetAsLastSibling();

        }


        #endregion

        #region 开发
        /// <summary>
        /// Picks the online or offline state directly from isOnline.
        /// </summary>
        public void EnableDevelopmentPanel(bool isOnline)
        {

            DevelopmentStateCtrl.SetToUIStateExtra(isOnline ? PanelState_PanelOnLine : PanelState_PanelOffLine);
        }

        public UIProcess CreateDevelopmentPanelUnlockUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, UnlockDevelopmentPanel);
        }

        /// <summary>
        /// Change state, then online in the callback, then onEnd with the result.
        /// </summary>
        protected void UnlockDevelopmentPanel(Action<bool> onEnd)
        {
            DevelopmentStateCtrl.SetToUIStateExtra(PanelState_PanelChange, false, false,

                (bool res) =>
                {

                    DevelopmentStateCtrl.SetToUIStateExtra(PanelState_PanelOnLine);
                    if (onEnd != null)
                    {
                        onEnd(res);
                    }
                });
        }
        #endregion

        #region 军团战
        /// <summary>
        /// Counts loss compensations from the guild logic block with ShipType_Invalid as the
        /// argument. With no guild, or a null list, the counter shows 0.
        /// </summary>
        public void UpdateCompensationCount()
        {
            var gameCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            var lbGuild = gameCtx.GetLBGuild();
            int GuildCount = 0;
            if (lbGuild != null)
            {
                List<LossCompensation> allCompensation = lbGuild.GetCompensationListByShipType(ShipType.ShipType_Invalid);
                GuildCount = allCompensation == null ? 0 : allCompensation.Count;
            }
            m_GuildWarValueText.text = GuildCount.ToString();
        }
        #endregion
        /// <summary>
        /// Sets the world position, then keeps the anchored x and y but forces the anchored z to 0.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            gameObject.transform.position = position;
            Vector2 tempPoaition = (gameObject.transform as RectTransform).anchoredPosition;
            (gameObject.transform as RectTransform).anchoredPosition3D = new Vector3(tempPoaition.x, tempPoaition.y, 0);
        }

        #region 滚动公告
        /// <summary>
        /// True only while the announcement bar and all its parents are active.
        /// </summary>
        public bool IsAnnouncementShow()
        {
            return AnnouncementGameObject.activeInHierarchy;
        }

        /// <summary>
        /// An empty or null message hides the bar and stores the message. Otherwise the method
        /// shows the bar and sets up a scroll of the text from one edge to the other.
        /// </summary>
        public void SetAnnouncementTextInfo(string msg, float time)
        {
            if (string.IsNullOrEmpty(msg))
            {
                AnnouncementGameObject.SetActive(false);
                AnnouncementText.text = msg;
            }
            else
            {
                AnnouncementGameObject.SetActive(true);

                AnnouncementText.text = msg;

                // Measures the bar's rect width and the preferred width of the text just assigned.
                float AnnouncementWidth = (AnnouncementText.transform.parent.transform as RectTransform).rect.width;
                float AnnouncementTextWidth = AnnouncementText.preferredWidth;

                // Rewrites the first tween of the first state entry. The as-cast yields null if
                // that tween is not a TweenPos, and the next line then throws.
                TweenPos uiEffectPos = AnnouncementTextStateCtrl.UIStateDescList[0].TweenAnimationList[0] as TweenPos;
                // The text starts fully past the right edge and ends fully past the left. For
                // example, a 800-wide bar and 400-wide text give from.x 600 and to.x -600, covered
                // in time seconds.
                uiEffectPos.from.x = AnnouncementWidth / 2 + AnnouncementTextWidth / 2;
                uiEffectPos.to.x = -(AnnouncementTextWidth / 2 + AnnouncementWidth / 2);

                uiEffectPos.duration = time;
                // Plays "Show" with AnnoucementEnd as its callback, so listeners learn when the
                // scroll ends.
                AnnouncementTextStateCtrl.SetToUIStateExtra("Show", false, true, AnnoucementEnd);
            }
        }
        #endregion
        #region 母舰模式切换

        /// <summary>
        /// Chooses one of four root states from the two flags. For example, guild mode while
        /// closing gives "GuildClose" and normal mode while opening gives "NormalMode". It returns
        /// them as a parallel effect process, played at once when isImmediately is true.
        /// </summary>
        public CommonUIStateEffectProcess CreateMotherShipPanelShowProcess(bool isGuildMode, bool isOpenState,bool isImmediately)
        {
            string State = isGuildMode ? (isOpenState ? "GuildMode" : "GuildClose") : (isOpenState ? "NormalMode" : "NormalClose");

            UIPlayingEffectInfo motherShipPaneUIPlayingEffectInfo =
                new UIPlayingEffectInfo(m_commonUIStateCtrl, State, isImmediately, true);

            var ret = UIProcessFactory.CreateCommonUIStateEffectProcess(EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel, motherShipPaneUIPlayingEffectInfo);
            return ret;
        }

        #endregion


        /// <summary>
        /// Raises EventOnAnnoucementPlayEnd whatever the value of isCompleted.
        /// </summary>
        private void AnnoucementEnd(bool isCompleted)
        {
            if (EventOnAnnoucementPlayEnd != null)
            {
                EventOnAnnoucementPlayEnd();
            }
        }

        public event Action EventOnAnnoucementPlayEnd;
        public event Action<ulong> EventOnDelegateMissionFleetItemClick;

        /// <summary>
        /// Forwards the clicked fleet item's instance id to the screen's own subscribers.
        /// </summary>
        private void OnDelegateMissionFleetItemClick(ulong instanceId)
        {
            if (EventOnDelegateMissionFleetItemClick != null)
            {
                EventOnDelegateMissionFleetItemClick(instanceId);
            }
        }

        #region 银河系
        /// <summary>
        /// Keeps only buildings that are producing or recycling and lists producing ones first. It
        /// then fills the galaxy item pool in that order and hides extra items.
        /// </summary>
        public void SetGuildGalaxy(List<EllaLio.ProjectX.Common.GuildBuildingInfo> dataList)
        {
            List<EllaLio.ProjectX.Common.GuildBuildingInfo> sortList = new List<EllaLio.ProjectX.Common.GuildBuildingInfo>();

            List<EllaLio.ProjectX.Common.GuildBuildingInfo> producingList = new List<EllaLio.ProjectX.Common.GuildBuildingInfo>();
            List<EllaLio.ProjectX.Common.GuildBuildingInfo> recyclingList = new List<EllaLio.ProjectX.Common.GuildBuildingInfo>();

            foreach (EllaLio.ProjectX.Common.GuildBuildingInfo item in dataList)
            {
                if (item.m_status == EllaLio.ProjectX.Common.GuildBuildingStatus.Producing)
                {
                    producingList.Add(item);
                }
                else if (item.m_status == EllaLio.ProjectX.Common.GuildBuildingStatus.Recycling)
                {
                    recyclingList.Add(item);
                }
            }

            // Producing buildings are ordered by ascending progress over their current status
            // window.
            producingList.Sort((EllaLio.ProjectX.Common.GuildBuildingInfo a, EllaLio.ProjectX.Common.GuildBuildingInfo b) =>
            {
                float processA = CommonUIUtil.GetProduceProcess(a.m_currStatusStartTime, a.m_currStatusEndTime, 0);
                float processB = CommonUIUtil.GetProduceProcess(b.m_currStatusStartTime, b.m_currStatusEndTime, 0);

                if (processA == processB)
                {
                    return 0;
                }
                else
                {
                    return (processA < processB) ? -1 : 1;
                }
            });


            // Recycling buildings are ordered by status start time, latest first.
            recyclingList.Sort((EllaLio.ProjectX.Common.GuildBuildingInfo a, EllaLio.ProjectX.Common.GuildBuildingInfo b) =>
            {
                if (a.m_currStatusStartTime == b.m_currStatusStartTime)
                {
                    return 0;
                }
                else
                {
                    return (a.m_currStatusStartTime > b.m_currStatusStartTime) ? -1 : 1;
                }
            });

            sortList.AddRange(producingList);
            sortList.AddRange(recyclingList);
            Debug.Log(string.Format("<color=red>军团星系 制造进度{0}/{1}</color>", sortList.Count, dataList.Count));
            // Clones of the template star item are added next to it until the pool covers the
            // list; unlike the production rows, items are not reparented afterwards.
            if (m_galaxyItemCtrlList.Count < sortList.Count)
            {
                var changeCount = sortList.Count - m_galaxyItemCtrlList.Count;
                for (int i = 0; i < changeCount; ++i)
                {
                    GameObject tempGo = Instantiate(m_GuildGalaxyItemObj);
                    tempGo.transform.SetParent(m_GuildGalaxyItemObj.transform.parent, false);
                    m_galaxyItemCtrlList.Add(tempGo.GetComponent<MotherShipGalaxyItemUIController>());
                }
            }

            for (int i = 0; i < m_galaxyItemCtrlList.Count; i++)
            {
                if (i < sortList.Count)
                {
                    m_galaxyItemCtrlList[i].UpdateProduceLineItemSimpleInfo(sortList[i]);
                    m_galaxyItemCtrlList[i].gameObject.SetActive(true);

                }
                else
                {
                    m_galaxyItemCtrlList[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion

        #region 军团生产
        /// <summary>
        /// Builds the guild production list the same way as the personal one but puts complete
        /// lines first, and it uses the shared row pool under the guild title's parent.
        /// </summary>
        public void SetGuildProduceInfo(List<EllaLio.ProjectX.Common.GuildProductionLineInfo> produceLineData){
            List<EllaLio.ProjectX.Common.GuildProductionLineInfo> sortList = new List<EllaLio.ProjectX.Common.GuildProductionLineInfo>();

            List<EllaLio.ProjectX.Common.GuildProductionLineInfo> completeList = new List<EllaLio.ProjectX.Common.GuildProductionLineInfo>();
            List<EllaLio.ProjectX.Common.GuildProductionLineInfo> notCompleteList = new List<EllaLio.ProjectX.Common.GuildProductionLineInfo>();


            DateTime dateTime = PlayerCtx.GetCurrServerTime();

            foreach (EllaLio.ProjectX.Common.GuildProductionLineInfo item in produceLineData)
            {
                if (item.IsProduceCompleted(dateTime))
                {
                    completeList.Add(item);
                }
                else if (item.IsInProduce(dateTime))
                {
                    notCompleteList.Add(item);
                }
            }

            // Lines still producing are ordered by ascending progress, and complete ones by start
            // time with the latest first.
            notCompleteList.Sort((EllaLio.ProjectX.Common.GuildProductionLineInfo a, EllaLio.ProjectX.Common.GuildProductionLineInfo b) =>
            {
                float processA = CommonUIUtil.GetProduceProcess(a.m_startTime, a.m_endTime, 0);
                float processB = CommonUIUtil.GetProduceProcess(b.m_startTime, b.m_endTime, 0);

                if (processA == processB)
                {
                    return 0;
                }
                else
                {
                    return (processA < processB) ? -1 : 1;
                }
            });


            completeList.Sort((EllaLio.ProjectX.Common.GuildProductionLineInfo a, EllaLio.ProjectX.Common.GuildProductionLineInfo b) =>
            {
                if (a.m_startTime == b.m_startTime)
                {
                    return 0;
                }
                else
                {
                    return (a.m_startTime > b.m_startTime) ? -1 : 1;
                }
            });

            sortList.AddRange(completeList);
            sortList.AddRange(notCompleteList);

            // Shows "listed/total" for guild lines, where the total also counts lines that are
            // neither complete nor producing.
            m_GuildProduceAboveText.text = string.Format(QueneValueString, sortList.Count, produceLineData.Count);
            Debug.Log(string.Format("<color=red>更新军团生产{0}/{1}</color>", sortList.Count, produceLineData.Count));

            // Clones of the personal template row are placed under the guild list; the rows loop
            // below reparents all listed rows there as well.
            if (m_producingLineItemCtrlList.Count < sortList.Count)
            {
                var changeCount = sortList.Count - m_producingLineItemCtrlList.Count;
                for (int i = 0; i < changeCount; ++i)
                {
                    GameObject tempGo = Instantiate(ProduceLineItem);
                    tempGo.transform.SetParent(m_GuildProduceAboveTextObj.transform.parent, false);
                    m_producingLineItemCtrlList.Add(tempGo.GetComponent<MotherShipProduceLineItemUIController>());
                }
            }

            for (int i = 0; i < m_producingLineItemCtrlList.Count; i++)
            {
                if (i < sortList.Count)
                {
                    m_producingLineItemCtrlList[i].UpdateProduceLineItemSimpleInfo(sortList[i]);
                    m_producingLineItemCtrlList[i].transform.SetParent(m_GuildProduceAboveTextObj.transform.parent, false);
                    m_producingLineItemCtrlList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_producingLineItemCtrlList[i].gameObject.SetActive(false);

                }
            }
            // The guild title is moved to the end after the rows, as in the personal list.
            m_GuildProduceAboveTextObj.transform.SetAsLastSibling();
        }
        #endregion

        #region 军团旗舰管理
        /// <summary>
        /// The panel is online only when there is at least one hangar slot and the player holds the
        /// flagship drive or manage permission. With zero slots the permission checks are skipped.
        /// The text shows "ships/slots", for example "2/3".
        /// </summary>
        public void SetGuildFlagshipManagementInfo(int flagShipCount, int hangarSlotCount){
            m_GuildFlagshipManagementStateCtrl.SetToUIStateExtra(
                hangarSlotCount > 0 && (
                PlayerCtx.GetLBGuild().CheckGuildPermission(EllaLio.ConfigData.GuildPermission.GuildPermission_FlagShipDrive)||
                PlayerCtx.GetLBGuild().CheckGuildPermission(EllaLio.ConfigData.GuildPermission.GuildPermission_FlagShipManage))?PanelState_PanelOnLine : PanelState_PanelOffLine, false, true);

            m_GuildFlagshipManagementInfoText.text = string.Format("{0}/{1}", flagShipCount, hangarSlotCount);

        }
        #endregion

        #region 军团采购订单
        /// <summary>
        /// Shows the number of guild purchase orders, or "0" when the list is null.
        /// </summary>
        public void SetGuildArmamentOrderInfo(){
            var lbPurchaseOrderInfoList = PlayerCtx.GetLBGuild().GetGuildPurchaseOrderListInfo();
            m_GuildArmamentOrderText.text = lbPurchaseOrderInfoList == null ? "0" : lbPurchaseOrderInfoList.Count.ToString();
        }
        #endregion
        
        /// <summary>
        /// Returns the cached row for idx, or clones child 0 of the queue group, appends it last,
        /// caches its three parts and returns them. Appending a row puts it after the title until
        /// UpdateTechPanelInfo moves the title back to the end.
        /// </summary>
        private Turple<Text, Text, Image> GetTechUpgradeItem(int idx)
        {
            if (idx < m_techUpgradingUIItemList.Count)
            {
                return m_techUpgradingUIItemList[idx];
            }

            GameObject prototype = StudyingQueueingGroup.transform.GetChild(0).gameObject;
            GameObject go = GameObject.Instantiate(prototype);
            go.transform.SetParent(StudyingQueueingGroup.transform, false);
            go.transform.SetAsLastSibling();

            Text nameText = go.transform.Find("NameText").gameObject.GetComponent<Text>();
            Text valueText = go.transform.Find("ValueText").gameObject.GetComponent<Text>();
            Image progressBar = go.transform.Find("ProgressBar").gameObject.GetComponent<Image>();
            Turple<Text, Text, Image> item = new Turple<Text, Text, Image>(nameText, valueText, progressBar);

            m_techUpgradingUIItemList.Add(item);

            return item;
        }

        #region property
        /// <summary>
        /// Reads the game's player context on every access. The as-cast gives null if the context
        /// is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        #endregion
        
    }
}

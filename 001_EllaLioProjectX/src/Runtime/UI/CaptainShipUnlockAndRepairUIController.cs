/*
 * Drives a panel that shows one captain's ship and up to three required module items, in either an
 * unlock or a repair mode. After fields are bound, OnBindFiledsCompleted builds the item icons
 * from a "CommonItem" prefab: one for the ship and one for each of three module slots, and it
 * hooks their clicks. Callers pick a mode with SetUnlockShipInfo or SetRepairShipInfo. Both switch
 * the mode state controller and then fill every slot from config data and a resource dictionary.
 * Clicks are passed on through EventOnShipItemClick and EventOnModuleItemClick (with the slot
 * index), and Clear removes those hooks and subscribers.
 */
using System.Collections.Generic;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainShipUnlockAndRepairUIController : UIControllerBase
    {
        /// <summary>
        /// Icon instance placed under ShipInfoDummyObject; created once and kept for the life of
        /// this controller.
        /// </summary>
        CommonItemIconUIController m_shipInfoCtrl;
        /// <summary>
        /// Exactly three entries once built, in slot order 0, 1, 2, matching ModuleItemDummy01..03
        /// and the ModuleItemN text fields.
        /// </summary>
        List<CommonItemIconUIController> m_moduleItemCtrlList ;
        public event System.Action<int> EventOnModuleItemClick;
        public event System.Action EventOnShipItemClick;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base method runs, so any use of the flag during the base call already
            // sees true.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // One prefab is shared by the ship slot and all three module slots; each slot gets its
            // own instance.
            UnityEngine.GameObject commonItemPrefab = this.GetAssetInContainer(PrefabAssetName_CommonItem) as GameObject;
            // The null checks keep the icons from being instantiated a second time if this method
            // runs again.
            if (m_shipInfoCtrl == null)
            {
                var commomItemInstance = UnityEngine.GameObject.Instantiate(commonItemPrefab);
                // worldPositionStays is false, so the instance keeps its local layout relative to
                // the dummy instead of its world position.
                commomItemInstance.transform.SetParent(this.ShipInfoDummyObject.transform, false);
                // Controllers inside the new instance must exist before GetComponent below can
                // find CommonItemIconUIController.
                PrefabControllerCreater.CreateAllControllers(commomItemInstance);
                m_shipInfoCtrl = commomItemInstance.GetComponent<CommonItemIconUIController>();
                m_shipInfoCtrl.RegisterItemClickEvent(OnShipItemClick);
                m_shipInfoCtrl.Init();
            }
            if (m_moduleItemCtrlList == null)
            {
                m_moduleItemCtrlList = new List<CommonItemIconUIController>();
                var commomItemInstance01 = UnityEngine.GameObject.Instantiate(commonItemPrefab);
                commomItemInstance01.transform.SetParent(this.ModuleItemDummy01.transform, false);
                PrefabControllerCreater.CreateAllControllers(commomItemInstance01);
                m_moduleItemCtrlList.Add(commomItemInstance01.GetComponent<CommonItemIconUIController>());

                var commomItemInstance02 = UnityEngine.GameObject.Instantiate(commonItemPrefab);
                commomItemInstance02.transform.SetParent(this.ModuleItemDummy02.transform, false);
                PrefabControllerCreater.CreateAllControllers(commomItemInstance02);
                m_moduleItemCtrlList.Add(commomItemInstance02.GetComponent<CommonItemIconUIController>());

                var commomItemInstance03 = UnityEngine.GameObject.Instantiate(commonItemPrefab);
                commomItemInstance03.transform.SetParent(this.ModuleItemDummy03.transform, false);
                PrefabControllerCreater.CreateAllControllers(commomItemInstance03);
                m_moduleItemCtrlList.Add(commomItemInstance03.GetComponent<CommonItemIconUIController>());
                // Each module icon stores its slot number with SetItemIndex, which
                // OnModuleItemClick later reads back. For example, a click on the icon under
                // ModuleItemDummy02 raises index 1, the same index SetShipInfo uses for
                // compList[1].
                for (int i = 0; i < 3; i++)
                {
                    var scrollItemBaseCtrl = m_moduleItemCtrlList[i].gameObject.GetComponent<ScrollItemBaseUIController>();
                    scrollItemBaseCtrl.Init(m_moduleItemCtrlList[i]);
                    m_moduleItemCtrlList[i].SetItemIndex(i);
                    m_moduleItemCtrlList[i].RegisterItemClickEvent(OnModuleItemClick);
                }
            }
            GraphicSettingHelper.MarginAdjustHorizontal(base.transform as RectTransform);
        }

        /// <summary>
        /// Turns the clicked icon back into its stored slot index, so subscribers get 0, 1 or 2
        /// rather than the controller.
        /// </summary>
        void OnModuleItemClick(UIControllerBase ctrl)
        {
            var commonitemctrl = ctrl as CommonItemIconUIController;
            if (EventOnModuleItemClick != null)
            {
                EventOnModuleItemClick(commonitemctrl.GetItemIndex());
            }
        }

        void OnShipItemClick(UIControllerBase ctrl)
        {
            if (EventOnShipItemClick != null)
            {
                EventOnShipItemClick();
            }
        }
        
        /// <summary>
        /// Expects OnBindFiledsCompleted to have built m_shipInfoCtrl and m_moduleItemCtrlList
        /// first. Outside subscribers are dropped after the icon hooks are removed, then the base
        /// clear runs.
        /// </summary>
        public override void Clear()
        {
            for (int i = 0; i < m_moduleItemCtrlList.Count; i++)
            {
                // Each module slot is unregistered through UnregisterItemClickEvent, matching the
                // RegisterItemClickEvent used for OnModuleItemClick, so the module click handlers
                // are removed here the way the ship handler is below.
                m_moduleItemCtrlList[i].UnregisterItemClickEvent(OnModuleItemClick);
            }
            m_shipInfoCtrl.UnregisterItemClickEvent(OnShipItemClick);
            EventOnModuleItemClick = null;
            EventOnShipItemClick = null;
            base.Clear();
        }

        /// <summary>
        /// Only toggles the GameObject; the Show/Close state animation is handled separately by
        /// CreateMainWindowProcess.
        /// </summary>
        public void ShowPanel(bool isShow)
        {
            base.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// State names passed to m_uiModeStateCtrl, which switches the UnlockAndRepair subtree
        /// between its two layouts.
        /// </summary>
        public const string UIState_Unlock = "Unlock";
        public const string UIState_Repair = "Repair";
        /// <summary>
        /// Records which of UIState_Unlock or UIState_Repair was applied last.
        /// </summary>
        private string m_currentUIState;
        /// <summary>
        /// The mode is applied before the content, so the slots are filled while the unlock layout
        /// is already active.
        /// </summary>
        public void SetUnlockShipInfo(LBStaticHiredCaptain captain, LBStaticHiredCaptain.ShipInfo shipInfo, List<ShipCompListConfInfo> compList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currentUIState = UIState_Unlock;
            m_uiModeStateCtrl.SetToUIStateExtra(UIState_Unlock);
            SetShipInfo(shipInfo, compList, resDict);
        }

        public void SetRepairShipInfo(LBStaticHiredCaptain.ShipInfo shipInfo, List<ShipCompListConfInfo> compList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currentUIState = UIState_Repair;
            m_uiModeStateCtrl.SetToUIStateExtra(UIState_Repair);
            SetShipInfo(shipInfo, compList, resDict);
        }
        /// <summary>
        /// Returns the world-space position of ItemSimpleInfoDummy, for callers that place a detail
        /// popup next to this panel.
        /// </summary>
        public UnityEngine.Vector3 GetItemSimpleInfoPanelDummyPos()
        {
            return ItemSimpleInfoDummy.transform.position;
        }

        /// <summary>
        /// Fills the ship icon, name, type and rank image, then the three module slots from
        /// compList in order.
        /// </summary>
        void SetShipInfo(LBStaticHiredCaptain.ShipInfo shipInfo, List<ShipCompListConfInfo> compList, Dictionary<string, UnityEngine.Object> resDict)
        {
            var spaceshipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Ship, spaceshipInfo, false, false, m_shipInfoCtrl, resDict);
            var lBStaticBasicCtx = shipInfo.m_ship.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;//获取当前飞船的信息
            ShipNameText.text = ShipUIHelper.GetShipName(lBStaticBasicCtx);
            ShipTypeText.text = StoreItemUIHelper.GetShipTypeName(spaceshipInfo.Type);
            // The ship's rank picks the border sprite path, which is then looked up in resDict.
            var shipTechBorderBackgroundResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(spaceshipInfo.Rank);
            ShipTechImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipTechBorderBackgroundResFullPath, true);
            // Slots beyond compList.Count are hidden, and entries past the third are ignored. For
            // example, with two entries slots 0 and 1 are filled and the Item3 group is hidden.
            for (int i = 0; i < 3; i++)
            {
                if (i >= compList.Count)
                {
                    // parent.parent goes from the icon through its ItemDummy node up to the ItemN
                    // group, so the name and count texts are hidden with the icon.
                    m_moduleItemCtrlList[i].transform.parent.parent.gameObject.SetActive(false);
                }
                else
                {
                    m_moduleItemCtrlList[i].transform.parent.parent.gameObject.SetActive(true);
                    SetModuleItemInfo(m_moduleItemCtrlList[i], compList[i], i, resDict);
                }
            }
        }

        /// <summary>
        /// Looks up the component's item config by shipCompId and resolves the icon, rank and
        /// sub-rank sprites from resDict. It writes the required-versus-owned count and the
        /// localized name into the text pair chosen by index.
        /// </summary>
        void SetModuleItemInfo(CommonItemIconUIController itemCtrl, ShipCompListConfInfo compInfo, int index, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataNormalItemInfo configNormalItemIno = ConfigDataLoader.GetConfigDataNormalItemInfo(compInfo.shipCompId);
            var iconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal, configNormalItemIno);
            var itemIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResFullPath, true);
            var jobTechIconResFullPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(configNormalItemIno.Rank);
            var rankSpirite = CommonUIUtil.GetSpriteFromCache(resDict, jobTechIconResFullPath, true);
            var subRankIconResFullPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(configNormalItemIno.SubRank);
            var subRankSpirite = CommonUIUtil.GetSpriteFromCache(resDict, subRankIconResFullPath, true);
            var needCount = compInfo.Num;
            // The owned amount is read from the normal-item store and compared with compInfo.Num
            // to build the count string.
            var hasCount = StoreItemUIHelper.GetCurrentItemCountInItemStore(StoreItemType.StoreItemType_Normal, compInfo.shipCompId);
            var countStr = StringFormatUtil.GetItemCountStringWithColor(needCount, hasCount);
            var name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configNormalItemIno.NameStrKey);
            // Index picks which ModuleItemN text fields get the strings; an index outside 0–2
            // writes no text, but the icon below is still updated.
            switch (index)
            {
                case 0:
                    {
                        ModuleItem1Count.text = countStr;
                        ModuleItem1Name.text = name;
                        break;
                    }
                case 1:
                    {
                        ModuleItem2Count.text = countStr;
                        ModuleItem2Name.text = name;
                        break;
                    }
                case 2:
                    {
                        ModuleItem3Count.text = countStr;
                        ModuleItem3Name.text = name;
                        break;
                    }
            }
            itemCtrl.SetCommonItemIconInfo(itemIconSprite, false, false, null, null, rankSpirite, subRankSpirite);
        }

        /// <summary>
        /// Plays the Show or Close state on the root state controller, selected by isShow. By
        /// default the resulting process runs in parallel mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var effectInfo = new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? ModulePanelState_Show : ModulePanelState_Close, immediateComplete, allowToRefreshSameState);//处理panel的显示与关闭反馈
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectInfo);
        }
        public const string ModulePanelState_Show = "Show";
        public const string ModulePanelState_Close = "Close";
        private const string PrefabAssetName_CommonItem = "CommonItem";

        /// <summary>
        /// Root state controller used only for the Show/Close panel states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        /// <summary>
        /// Separate state controller on the UnlockAndRepair child that holds the unlock/repair
        /// layout.
        /// </summary>
        [AutoBind("./UnlockAndRepair", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_uiModeStateCtrl;
        [AutoBind("./UnlockAndRepair/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./UnlockAndRepair/UnlockButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnlockButton;
        [AutoBind("./UnlockAndRepair/RepairButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RepairButton;
        [AutoBind("./UnlockAndRepair/ShipInfo/ShipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipInfoDummyObject;
        [AutoBind("./UnlockAndRepair/ShipInfo/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipNameText;
        [AutoBind("./UnlockAndRepair/ShipInfo/ShipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipTypeText;
        [AutoBind("./UnlockAndRepair/ShipInfo/TechImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipTechImage;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item1/ItemDummy01", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ModuleItemDummy01;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item1/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem1Name;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item1/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem1Count;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item2/ItemDummy02", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ModuleItemDummy02;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item2/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem2Name;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item2/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem2Count;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item3/ItemDummy03", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ModuleItemDummy03;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item3/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem3Name;
        [AutoBind("./UnlockAndRepair/ModuleGroup/ItemGroup/Item3/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ModuleItem3Count;
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoDummy;
    }
}

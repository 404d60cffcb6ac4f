/*
 * Drives the production screen's blueprint panel from the caller's line state and cost lists, and
 * turns its button clicks into events. OnBindFiledsCompleted builds one blueprint icon and six
 * material icons from a container prefab and wires each button once. UpdateMaterialCostInfo then
 * switches the panel between its empty and blueprint layouts, fills the material slots with the
 * item costs that fit and hides the rest. The costs it shows are kept in m_shownMaterialList,
 * which the click handler and GetFristMaterial read, so both always refer to the latest update.
 * Callers can poll IsPanelArriveTargetPos to learn when a layout change has finished, and Clear
 * drops every subscriber.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The production screen's blueprint panel: the blueprint (or guild template) put on the
    /// selected line with its batch count, and the items it costs, each with the count needed
    /// against the count the player holds. An idle line shows only the add-blueprint button.
    /// </summary>
    public class ProduceMaterialCostInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Matches the six material buttons bound below.
        /// </summary>
        public const int MaxMaterialCount = 6;

        /// <summary>
        /// Target state names passed to PanelStateCtrl by SetPanelState.
        /// </summary>
        private const string PanelStateEmpty = "Empty";
        private const string PanelStateBlueprint = "Blueprint";

        /// <summary>
        /// "." binds the state controller on the panel's own object.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelStateCtrl;

        [AutoBind("./BlueprintGroup/AddBlueprintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddBlueprintButton;
        [AutoBind("./BlueprintGroup/BlueprintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BlueprintButton;
        [AutoBind("./BlueprintGroup/BlueprintButton/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BlueprintItemDummy;
        [AutoBind("./BlueprintGroup/BlueprintButton/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DeleteBlueprintButton;
        [AutoBind("./BlueprintGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BlueprintNameText;
        [AutoBind("./BlueprintGroup/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BlueprintCountText;

        [AutoBind("./MaterialGroup/ItemIconButton1", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton1;
        [AutoBind("./MaterialGroup/ItemIconButton2", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton2;
        [AutoBind("./MaterialGroup/ItemIconButton3", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton3;
        [AutoBind("./MaterialGroup/ItemIconButton4", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton4;
        [AutoBind("./MaterialGroup/ItemIconButton5", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton5;
        [AutoBind("./MaterialGroup/ItemIconButton6", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemIconButton6;

        // Anchors for the item tip windows the task opens beside the panel.
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSImpleDummy;
        [AutoBind("./ItemSimpleUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleUIPrefabDummy;

        /// <summary>
        /// Created under BlueprintItemDummy in OnBindFiledsCompleted and reused for every blueprint
        /// shown.
        /// </summary>
        private CommonItemIconUIController m_blueprintIconCtrl;
        /// <summary>
        /// The three lists are parallel: index i in each belongs to material slot i + 1, filled
        /// once in button order.
        /// </summary>
        private readonly List<ButtonEx> m_materialButtonList = new List<ButtonEx>();
        private readonly List<CommonItemIconUIController> m_materialIconCtrlList = new List<CommonItemIconUIController>();
        private readonly List<Text> m_materialCountTextList = new List<Text>();
        // The item costs shown, slot by slot.
        private readonly List<CostInfo> m_shownMaterialList = new List<CostInfo>();
        /// <summary>
        /// Null until the first SetPanelState, so the first call always runs a transition.
        /// </summary>
        private string m_currPanelState;
        /// <summary>
        /// Starts true, so a panel that has never switched state counts as arrived; it is false
        /// only while a transition is running.
        /// </summary>
        private bool m_isPanelArriveTargetPos = true;

        public event Action EventOnBlueprintButtonClick;
        public event Action EventOnAddBlueprintButtonClick;
        public event Action EventOnDeleteBlueprintButtonClick;
        /// <summary>
        /// Item type, config id, slot (from 1), the slot's world position and the count needed.
        /// </summary>
        public event System.Action<int, int, int, Vector3, int> EventOnMaterialIconClick;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Icons are built here because the dummies they hang under are bound by now.
            m_blueprintIconCtrl = CreateItemIcon(BlueprintItemDummy.transform);
            m_materialButtonList.AddRange(new ButtonEx[] { ItemIconButton1, ItemIconButton2, ItemIconButton3, ItemIconButton4, ItemIconButton5, ItemIconButton6 });
            for (int i = 0; i < m_materialButtonList.Count; i++)
            {
                Transform slot = m_materialButtonList[i].transform;
                m_materialIconCtrlList.Add(CreateItemIcon(slot.Find("ItemDummy")));
                m_materialCountTextList.Add(slot.Find("CountText").GetComponent<Text>());
                // Copied so each listener keeps its own index; capturing i would hand every
                // listener the loop's final value of 6.
                int slotIndex = i;
                m_materialButtonList[i].onClick.AddListener(() => OnMaterialIconClick(slotIndex));
            }
            // The ctrl argument is ignored; Raise does nothing when no one has subscribed.
            SetButtonClickListener(nameof(AddBlueprintButton), ctrl => Raise(EventOnAddBlueprintButtonClick));
            SetButtonClickListener(nameof(BlueprintButton), ctrl => Raise(EventOnBlueprintButtonClick));
            SetButtonClickListener(nameof(DeleteBlueprintButton), ctrl => Raise(EventOnDeleteBlueprintButtonClick));
        }

        private CommonItemIconUIController CreateItemIcon(Transform parent)
        {
            GameObject iconPrefab = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            // Each call makes a fresh icon; SetParent with false keeps the prefab's local layout
            // under the new parent.
            GameObject iconObj = UnityEngine.Object.Instantiate<GameObject>(iconPrefab);
            iconObj.transform.SetParent(parent, false);
            // The controllers must exist before GetComponent and Init can find and set up the
            // icon.
            PrefabControllerCreater.CreateAllControllers(iconObj);
            CommonItemIconUIController iconCtrl = iconObj.GetComponent<CommonItemIconUIController>();
            iconCtrl.Init(false);
            return iconCtrl;
        }

        public override void Clear()
        {
            // Subscribers are dropped so a reused panel does not call back into a task that is
            // gone.
            EventOnBlueprintButtonClick = null;
            EventOnAddBlueprintButtonClick = null;
            EventOnDeleteBlueprintButtonClick = null;
            EventOnMaterialIconClick = null;
            base.Clear();
        }

        /// <summary>
        /// blueprintId 0 empties the panel. stateCostList, when given, is the cost that applies in
        /// this state (with the helper captain, or as recorded on a running line) and is shown in
        /// place of materialCostList. The blueprint can be taken off only while it is just put in.
        /// </summary>
        public void UpdateMaterialCostInfo(ProduceLineState lineState, Dictionary<string, UnityEngine.Object> resDict, int blueprintId,
            List<CostInfo> materialCostList, List<CostInfo> stateCostList, int blueprintNum, bool isSelfProduce)
        {
            // Cleared first, so clicks and GetFristMaterial never see the previous blueprint's
            // costs, even when the panel is emptied.
            m_shownMaterialList.Clear();
            if (blueprintId == 0)
            {
                SetPanelState(PanelStateEmpty);
                HideMaterialSlotsFrom(0);
                return;
            }
            SetPanelState(PanelStateBlueprint);
            // The delete button is only shown while the line is in PutIn.
            DeleteBlueprintButton.gameObject.SetActive(lineState == ProduceLineState.PutIn);
            UpdateBlueprint(blueprintId, blueprintNum, isSelfProduce, resDict);

            // If stateCostList is null, materialCostList is used; if both are null, no cost is
            // shown and every slot is hidden.
            List<CostInfo> costList = stateCostList ?? materialCostList;
            if (costList != null)
            {
                foreach (CostInfo cost in costList)
                {
                    // Only item costs take a slot, and only up to the slot count: with eight item
                    // costs, the first six are shown and the rest dropped.
                    if (cost.CostType == CostType.CostType_Item && m_shownMaterialList.Count < m_materialButtonList.Count)
                    {
                        m_shownMaterialList.Add(cost);
                    }
                }
            }
            for (int i = 0; i < m_shownMaterialList.Count; i++)
            {
                CostInfo cost = m_shownMaterialList[i];
                // P1 is read as the item type, P2 as its config id and P3 as the count needed, the
                // same fields the click event passes on.
                StoreItemType itemType = (StoreItemType)cost.P1;
                object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemType, cost.P2);
                m_materialButtonList[i].gameObject.SetActive(true);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConfig, false, false, m_materialIconCtrlList[i], resDict, -1);
                string needStr = StringFormatUtil.ConvertCountToUnitString(cost.P3, DigitFormatUtil.DigitFormatType.Abbreviation);
                // The player's own production compares with the player's store; guild production
                // draws on the guild's and shows the need alone.
                if (isSelfProduce)
                {
                    int haveCount = StoreItemUIHelper.GetCurrentItemCountInItemStore(itemType, cost.P2);
                    string haveStr = StringFormatUtil.ConvertCountToUnitString(haveCount, DigitFormatUtil.DigitFormatType.Abbreviation);
                    // For example, holding 3 of an item that needs 10 shows "3/10", each number in
                    // abbreviated form.
                    m_materialCountTextList[i].text = string.Format("{0}/{1}", haveStr, needStr);
                }
                else
                {
                    m_materialCountTextList[i].text = needStr;
                }
            }
            // Hides every slot past the last cost shown; with four costs, slots 5 and 6 are
            // hidden.
            HideMaterialSlotsFrom(m_shownMaterialList.Count);
        }

        private void UpdateBlueprint(int blueprintId, int blueprintNum, bool isSelfProduce, Dictionary<string, UnityEngine.Object> resDict)
        {
            StoreItemType itemType;
            int itemId;
            if (isSelfProduce)
            {
                itemType = StoreItemType.StoreItemType_ProduceBlueprint;
                itemId = blueprintId;
            }
            else
            {
                // A guild line is set with a production template; the panel shows its product.
                ConfigDataGuildProduceTempleteInfo templeteInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(blueprintId);
                // When the template is missing, the icon, name and count keep whatever the
                // previous blueprint left there.
                if (templeteInfo == null)
                {
                    return;
                }
                itemType = templeteInfo.ProduceCategory;
                itemId = templeteInfo.ProductId;
            }
            object itemConfig = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemType, itemConfig, false, false, m_blueprintIconCtrl, resDict, -1);
            string nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemConfig);
            BlueprintNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);
            // A batch count of 3 shows "x3".
            BlueprintCountText.text = string.Format("x{0}", blueprintNum);
        }

        private void HideMaterialSlotsFrom(int firstHidden)
        {
            for (int i = firstHidden; i < m_materialButtonList.Count; i++)
            {
                m_materialButtonList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The panel moves between its empty and its blueprint layout; it has arrived once the
        /// state's transition has ended.
        /// </summary>
        private void SetPanelState(string state)
        {
            // Asking for the current state again changes nothing, so repeated updates neither
            // restart the transition nor clear the arrival flag.
            if (m_currPanelState == state)
            {
                return;
            }
            m_currPanelState = state;
            m_isPanelArriveTargetPos = false;
            // Only this callback sets the flag back to true.
            PanelStateCtrl.SetToUIStateExtra(state, false, true, res => m_isPanelArriveTargetPos = true);
        }

        public bool IsPanelArriveTargetPos()
        {
            // False from a state change until that change's transition callback has run.
            return m_isPanelArriveTargetPos;
        }

        /// <summary>
        /// The first item cost shown, or null when the panel shows none.
        /// </summary>
        public CostInfo GetFristMaterial()
        {
            // Also null after an update with blueprintId 0, since the list is cleared then.
            return m_shownMaterialList.Count > 0 ? m_shownMaterialList[0] : null;
        }

        public Vector3 GetFristMaterialPos()
        {
            // Always the first slot's position, whether or not that slot is shown.
            return ItemIconButton1.transform.position;
        }

        public RectTransform GetAddBlueprintRect()
        {
            return AddBlueprintButton.transform as RectTransform;
        }

        private void OnMaterialIconClick(int slotIndex)
        {
            // Clicks on slots with no shown cost, or with no listener, are dropped.
            if (slotIndex >= m_shownMaterialList.Count || EventOnMaterialIconClick == null)
            {
                return;
            }
            CostInfo cost = m_shownMaterialList[slotIndex];
            // The slot is passed counting from 1, so index 0 is reported as slot 1.
            EventOnMaterialIconClick(cost.P1, cost.P2, slotIndex + 1, m_materialButtonList[slotIndex].transform.position, cost.P3);
        }

        /// <summary>
        /// Shared null check for the three parameterless button events.
        /// </summary>
        private static void Raise(Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}

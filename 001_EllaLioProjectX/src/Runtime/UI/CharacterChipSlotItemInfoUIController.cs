/*
 * Shows a detail panel for one chip slot: the chip's icon, name and category, the properties of
 * its own buf, one extra property from a separate buf, and optional replace and discharge buttons.
 * OnBindFiledsCompleted must run first. It creates the chip icon under ItemDummy, takes
 * PropertyItem as the extra-property row and as the template for basic rows, hooks the background
 * click and sets the root to Close. SetChipSlotInfo then fills the content, SetChipInfoPosition
 * moves the Detail panel beside a slot, and CreateChipSlotInfoPanelProcess builds the Show or
 * Close transition. Background clicks are passed on through EventOnBackGroundClick.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterChipSlotItemInfoUIController : UIControllerBase
    {
        #region Fileds
        private CommonItemIconUIController m_chipItemUICtrl;
        private CharacteristicItemUIController m_extraPropertyCtrl;
        /// <summary>
        /// Rows for the chip's own buf properties. They are cloned from PropertyItem only when
        /// needed and kept for reuse; rows beyond the current property count are hidden, not
        /// destroyed.
        /// </summary>
        private List<CharacteristicItemUIController> m_basicPropertyCtrlList;

        /// <summary>
        /// Root state controller that moves the whole panel between its Show and Close states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StateCtrl;

        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform PanelTrans;

        [AutoBind("./Detail/ItemInfo/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemDummy;

        [AutoBind("./Detail/ItemInfo/ChipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./Detail/ItemInfo/ChipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TypeText;

        [AutoBind("./Detail/ExtraPropertyGroup/PropertyItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropertyItem;

        [AutoBind("./Detail/BasicPropretyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform BasicPropretyGroup;

        [AutoBind("./Detail/ExtraPropertyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ExtraPropertyGroup;

        [AutoBind("./BgBackGroudImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController PassEventCtrl;

        [AutoBind("./Detail/ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buttonGroup;

        [AutoBind("./Detail/ButtonGroup/ReplaceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_chipChangeButton;

        [AutoBind("./Detail/ButtonGroup/DischargeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_dischargeButton;

        /// <summary>
        /// Slot index from the last SetChipSlotInfo call, read back through SlotIndex.
        /// </summary>
        private int m_slotIndex;

        [AutoBind("./Detail/ButtonGroup/ReplaceButton/BetterGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RecommendUIStateCtr;
        #endregion

        #region Event Handlers

        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Controllers on PropertyItem are created before GetComponent reads its
            // CharacteristicItemUIController. The same object later serves as the template that
            // basic property rows are cloned from.
            PrefabControllerCreater.CreateAllControllers(this.PropertyItem);
            m_extraPropertyCtrl = this.PropertyItem.GetComponent<CharacteristicItemUIController>();
            m_extraPropertyCtrl.gameObject.SetActive(true);
            m_basicPropertyCtrlList = new List<CharacteristicItemUIController>();

            GameObject IconAsset = GetAssetInContainer<GameObject>("ChipItem");
            GameObject itemObj = UnityEngine.Object.Instantiate(IconAsset);
            // Passing false keeps the icon's local layout relative to ItemDummy instead of keeping
            // its world position.
            itemObj.transform.SetParent(ItemDummy, false);
            PrefabControllerCreater.CreateAllControllers(itemObj);
            m_chipItemUICtrl = itemObj.GetComponent<CommonItemIconUIController>();


            this.PassEventCtrl.EventOnPointClick += OnBackGroundClick;

            // The panel starts hidden until a Show process runs.
            m_stateCtrl.SetToUIStateExtra("Close", true, false, null);
        }


        public void SetChipSlotInfo(int slotIndex, ConfigDataCharChipInfo chipInfo, int randomBufId, bool showButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_slotIndex = slotIndex;

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Chip, chipInfo, chipInfo.IsBindOnPick, false, m_chipItemUICtrl, resDict, -1, false);

            this.NameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(chipInfo.NameStrKey);

            this.TypeText.text = CharacterUIHelper.GetChipAreaName(chipInfo.Category);

            // Basic rows come from the chip's own buf, while the extra row comes from the
            // randomBufId passed in. A null lookup for the extra buf hides the extra group.
            UpdateChipBasicPropertyInfoToUI(ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(chipInfo.BufId));

            UpdateChipExtraPropertyInfoToUI(ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(randomBufId));

            // showButton shows or hides the replace and discharge buttons together.
            m_buttonGroup.SetActive(showButton);

        }

        /// <summary>
        /// Places the Detail panel to the right of the slot, and the slot index picks the vertical
        /// alignment. With centered pivots, a 400x300 panel and a 100x100 slot give an x offset of
        /// 250. For slots 0, 1 and 7 the y offset is -100, so the top edges line up; for 2 and 6
        /// the centers line up; for 3, 4 and 5 it is +100, so the bottom edges line up. Any other
        /// index leaves the panel where it was.
        /// </summary>
        public void SetChipInfoPosition(RectTransform slotTransform, int slotIndex)
        {
            // World-space sizes are used because the offsets are added to world positions.
            Vector2 targetPanelSize = CommonUIUtil.GetRectTransformWorldSize(PanelTrans);
            Vector2 slotSize = CommonUIUtil.GetRectTransformWorldSize(slotTransform);

            switch (slotIndex)
            {
                case 0:
                case 1:
                case 7:
                    this.PanelTrans.position = slotTransform.position + new Vector3(targetPanelSize.x / 2 + slotSize.x / 2, -targetPanelSize.y / 2 + slotSize.y / 2, 0);
                    break;
                case 2:
                case 6:
                    this.PanelTrans.position = slotTransform.position + new Vector3(targetPanelSize.x / 2 + slotSize.x / 2, 0, 0);
                    break;
                case 3:
                case 4:
                case 5:
                    this.PanelTrans.position = slotTransform.position + new Vector3(targetPanelSize.x / 2 + slotSize.x / 2, targetPanelSize.y / 2 - slotSize.y / 2, 0);
                    break;
            }
        }

        public UIProcess CreateChipSlotInfoPanelProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            // Maps isShow to the root controller's Show or Close state and wraps it as a
            // single-effect process.
            UIPlayingEffectInfo playInfo = new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { playInfo });

        }

        private void UpdateChipBasicPropertyInfoToUI(ConfigDataBufInfo buffConfInfo)
        {
            // The group is hidden when the buf lists no properties.
            this.BasicPropretyGroup.gameObject.SetActive(buffConfInfo.PropertiesList.Count > 0);

            for (int i = 0; i < buffConfInfo.PropertiesList.Count; i++)
            {
                // Rows are cloned only when the list is shorter than the property count. For
                // example, a first chip with 3 properties creates rows 0 to 2. A later chip with 1
                // property updates row 0, and the loop below hides rows 1 and 2.
                if (i >= this.m_basicPropertyCtrlList.Count)
                {
                    GameObject go = UnityEngine.Object.Instantiate(this.PropertyItem);
                    go.transform.SetParent(this.BasicPropretyGroup, false);

                    this.m_basicPropertyCtrlList.Add(go.GetComponent<CharacteristicItemUIController>());
                }

                this.m_basicPropertyCtrlList[i].gameObject.SetActive(true);

                int propertyId = buffConfInfo.PropertiesList[i].Id;
                float propertyValue = buffConfInfo.PropertiesList[i].Value;

                // The name and the formatted value both come from the property id, and the raw
                // value is formatted according to that id.
                this.m_basicPropertyCtrlList[i].SetCharacteristicName(CommonPropertyUtil.GetPropertyNameById(propertyId));
                this.m_basicPropertyCtrlList[i].SetCharacteristicProfitValue(CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(propertyId, propertyValue));
            }

            for (int i = buffConfInfo.PropertiesList.Count; i < this.m_basicPropertyCtrlList.Count; i++)
            {
                this.m_basicPropertyCtrlList[i].gameObject.SetActive(false);
            }
        }

        public void SetRecommendFlag(bool val)
        {
            RecommendUIStateCtr.SetToUIStateExtra(val ? "Show" : "Close", false, true, null);
        }
        

        /// <summary>
        /// Shows only the first property of the extra buf; a null buf hides the whole extra group.
        /// </summary>
        private void UpdateChipExtraPropertyInfoToUI(ConfigDataBufInfo bufConfInfo)
        {
            if (bufConfInfo == null)
            {
                this.ExtraPropertyGroup.gameObject.SetActive(false);
                return;
            }

            this.ExtraPropertyGroup.gameObject.SetActive(true);

            int propertyId = bufConfInfo.PropertiesList[0].Id;
            float propertyValue = bufConfInfo.PropertiesList[0].Value;

            this.m_extraPropertyCtrl.SetCharacteristicName(CommonPropertyUtil.GetPropertyNameById(propertyId));
            this.m_extraPropertyCtrl.SetCharacteristicProfitValue(CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(propertyId, propertyValue));
        }

        /// <summary>
        /// Passes the click on together with passAction, so a subscriber can decide whether to call
        /// it. With no subscriber the click is dropped.
        /// </summary>
        protected void OnBackGroundClick(PointerEventData eventData, System.Action<PointerEventData> passAction)
        {
            if (EventOnBackGroundClick != null)
            {
                EventOnBackGroundClick(eventData, passAction);
            }
        }

        /// <summary>
        /// Returns the index stored by SetChipSlotInfo, not the one given to SetChipInfoPosition.
        /// </summary>
        public int SlotIndex
        {
            get
            {
                return this.m_slotIndex;
            }

        }

        #endregion
        public Action<PointerEventData, Action<PointerEventData>> EventOnBackGroundClick;
    }
}

/*
 * Drives one category row of an NPC shop filter: a header button showing the category name, icon
 * and an abbreviated item count, above a collapsible list of item-type toggles.
 * UpdateItemTypeToggles pools the toggles. It reuses existing controllers, instantiates new ones
 * from a container prefab only when more are needed, and hides the surplus. The open flag, the
 * selected item type and which toggles are visible together decide which of three header UI states
 * SetCategoryState applies. Header clicks and child toggle selections are not acted on here but
 * re-raised through two events for an owner. SetToggleGroup should run before toggles are first
 * created, since only newly created toggles take the stored group.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
     public class NpcShopItemCategoryToggleUIController : UIControllerBase
    {
        [AutoBind("./ItemCategoryInfo/ToggleImageDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_itemCategoryIcon;

        [AutoBind("./ItemCategoryInfo", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemCategoryButton;

        [AutoBind("./ItemCategoryInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemTypeTogglesStateCtrl;

        [AutoBind("./ItemCategoryInfo/CategoryNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_categoryNameText;

        [AutoBind("./ItemTypeToggles", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemTypeToggleRootTrans;

        [AutoBind("./ItemCategoryInfo/MumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemCountText;

        [AutoBind("./ItemCategoryInfo/NumberImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_itemCountBgImage;
        
        /// <summary>
        /// Set by SetShopItemCategory and passed as the payload of EventOnItemCategoryButtonClick.
        /// </summary>
        public NpcShopItemCategory m_shopItemCategory;
        /// <summary>
        /// Controls whether the type toggle list is shown, and is also what IsSelected reports.
        /// </summary>
        public bool m_categoryIsOpen;
        /// <summary>
        /// NpcShopItemType_Invalid means nothing is selected; it is compared by int value against
        /// each toggle's m_shopItemType.
        /// </summary>
        public NpcShopItemType m_selectedItemType;
        
        
        public event Action<NpcShopItemCategory>  EventOnItemCategoryButtonClick;
        public event Action<int>  EventOnItemTypeToggleSelected;
        
        /// <summary>
        /// Pooled toggles whose order matches the last list given to UpdateItemTypeToggles; entries
        /// past that list's length are hidden and kept for reuse.
        /// </summary>
        private List<NpcShopItemTypeToggleUIController> m_shopItemTypeToggleList = new List<NpcShopItemTypeToggleUIController>();
        /// <summary>
        /// Applied only to toggles created after it is set; toggles already in the pool keep
        /// whatever group they had.
        /// </summary>
        private ToggleGroup m_currToggleGroup;

        /// <summary>
        /// 绑定ui组件完成后会被调用
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Base binding runs first so the state controller and toggle root are available when
            // the closed state is applied.
            base.OnBindFiledsCompleted();
            InitItemTypeToggleGroupToCloseState();
            
            SetButtonClickListener("m_itemCategoryButton", OnItemCategoryButtonClick);
        }

        /// <summary>
        /// With isClearSelected false the previous selection survives, so a closed header can still
        /// show the "CloseAndContainSelected" state.
        /// </summary>
        public void InitItemTypeToggleGroupToCloseState(bool isClearSelected = true)
        {
            m_categoryIsOpen = false;
            
            if (isClearSelected)
            {
                m_selectedItemType = NpcShopItemType.NpcShopItemType_Invalid;
                foreach (var shopItemTypeToggleUIController in m_shopItemTypeToggleList)
                {
                    shopItemTypeToggleUIController.m_itemTypeToggle.isOn = false;
                }
            }
            SetCategoryState();
        }

        public void SetToggleGroup(ToggleGroup group)
        {
            m_currToggleGroup = group;
        }
        
        public void SetToggleIcon(Sprite sprite)
        {
            m_itemCategoryIcon.sprite = sprite;
        }

        public void SetShopItemCategory(NpcShopItemCategory category)
        {
            m_shopItemCategory = category;
            m_categoryNameText.text = StringFormatUtil.GetNpcShopItemCategoryName(category);
        }


        /// <summary>
        /// Returns the first pooled toggle with that type, or null; hidden toggles are searched too
        /// and carry type 0 after UpdateItemTypeToggles.
        /// </summary>
        public NpcShopItemTypeToggleUIController GetItemToggleUIController(int type)
        {
            foreach (var toggleUIController in m_shopItemTypeToggleList)
            {
                if (toggleUIController.m_shopItemType == type)
                {
                    return toggleUIController;
                }
            }
            return null;
        }

        public void UpdateItemTypeToggles(List<int> itemTypeList)
        {
            // Declared outside the loop so the hiding loop continues from where reuse stopped.
            // Example: with 5 pooled and 3 types, toggles 0 to 2 are reused and 3 to 4 are hidden;
            // with 7 types, 2 new toggles are created.
            int toggleIndex = 0;
            for( ;toggleIndex < itemTypeList.Count; toggleIndex++)
            {
                NpcShopItemTypeToggleUIController toggleController;
                if (toggleIndex < m_shopItemTypeToggleList.Count)
                {
                    toggleController = m_shopItemTypeToggleList[toggleIndex];
                }
                else
                {
                    var uiPrefab = this.GetAssetInContainer<GameObject>("NpcItemTypeToggleUIPrefab");
                    var uiObj = Object.Instantiate(uiPrefab);
                    uiObj.transform.SetParent(m_itemTypeToggleRootTrans, false);
                    
                    // Controllers on the new instance are created before the component is fetched
                    // and its toggle is accessed.
                    PrefabControllerCreater.CreateAllControllers(uiObj);
                    toggleController = uiObj.GetComponent<NpcShopItemTypeToggleUIController>();
                    toggleController.m_itemTypeToggle.group = m_currToggleGroup;
                    
                    m_shopItemTypeToggleList.Add(toggleController);
                    
                    // Subscribed only at creation, so reused toggles are not subscribed twice.
                    toggleController.EventOnShopItemTypeToggleSelected += OnShopItemTypeToggleSelected;
                }
                
                toggleController.gameObject.SetActive(true);
                toggleController.SetShopItemType(itemTypeList[toggleIndex]);
                
            }

            for (; toggleIndex < m_shopItemTypeToggleList.Count; toggleIndex++)
            {
                m_shopItemTypeToggleList[toggleIndex].gameObject.SetActive(false);
                // Hidden toggles are reset to type 0, and IsContainSelectedItemType skips inactive
                // toggles anyway.
                m_shopItemTypeToggleList[toggleIndex].m_shopItemType = 0;
            }
        }

        public void UpdateCategoryItemCountInfo(bool isShow, int count)
        {
            // The count shows only when both conditions hold. For example, isShow true with count
            // 0 hides the text and background, though the text is still updated.
            bool isShowToUi = isShow && count > 0;
            m_itemCountText.text = StringFormatUtil.ConvertCountToUnitString(count, DigitFormatUtil.DigitFormatType.Abbreviation);
            UnityUtil.SetGameObjectActive(m_itemCountBgImage.gameObject, isShowToUi);
            UnityUtil.SetGameObjectActive(m_itemCountText.gameObject, isShowToUi);
        }

        public void SwitchItemTypeTogglesState()
        {
            m_categoryIsOpen = !m_categoryIsOpen;
            SetCategoryState();
        }
        public void CloseTypeToggleItemList()
        {
            m_categoryIsOpen = false;
            SetCategoryState();
        }

        /// <summary>
        /// Does not call SetCategoryState, so the header keeps its current UI state until something
        /// else refreshes it.
        /// </summary>
        public void ClearAllTypeToggleSelectState() //清除大类中所有小类的选中状态
        {
            m_selectedItemType = NpcShopItemType.NpcShopItemType_Invalid;
            foreach (var shopItemTypeToggleUIController in m_shopItemTypeToggleList)
            {
                shopItemTypeToggleUIController.m_itemTypeToggle.isOn = false;
            }
        }

        public void SelectAppointTypeToggle(NpcShopItemType type)
        {
            m_selectedItemType = type;
            
            // The header state depends on m_selectedItemType, not on toggle isOn, so it can be
            // refreshed before the toggle is switched on.
            SetCategoryState();

            foreach (var shopItemTypeToggleUIController in m_shopItemTypeToggleList)
            {
                // Stops at the first match; if no toggle has this type, only m_selectedItemType
                // changes.
                if (shopItemTypeToggleUIController.m_shopItemType == (int) type)
                {
                    shopItemTypeToggleUIController.m_itemTypeToggle.isOn = true;
                    break;
                }
            }
        }

        public bool IsContainSelectedItemType()
        {
            foreach (var shopItemTypeToggleUIController in m_shopItemTypeToggleList)
            {
                // Only active toggles count, so a selected type missing from the current type list
                // reports false.
                if (shopItemTypeToggleUIController.gameObject.activeSelf &&
                    shopItemTypeToggleUIController.m_shopItemType == (int) m_selectedItemType)
                {
                    return true;
                }
            }

            return false;
        }
        
        
        /// <summary>
        /// Open takes priority, then closed with a visible selected type, then plain closed.
        /// Example: closed, selected type present on an active toggle gives
        /// "CloseAndContainSelected".
        /// </summary>
        private void SetCategoryState()
        {
            // The toggle list is visible exactly when the category is open.
            m_itemTypeToggleRootTrans.gameObject.SetActive(m_categoryIsOpen);
            
            string UIState = "Open";
            if (m_categoryIsOpen)
            {
                UIState = "Open";
            }
            else if (IsContainSelectedItemType())
            {

                UIState = "CloseAndContainSelected";
            }
            else
            {
                UIState = "Close";
            }
            
            m_itemTypeTogglesStateCtrl.SetToUIStateExtra(UIState, false);
        }

        /// <summary>
        /// Sets pool entry 0 on and records its type without refreshing the header state.
        /// </summary>
        public void SelectFirstTypeToggle()
        {
            if (m_shopItemTypeToggleList != null && m_shopItemTypeToggleList.Count > 0)
            {
                m_shopItemTypeToggleList[0].m_itemTypeToggle.isOn = true;
                m_selectedItemType = (NpcShopItemType)m_shopItemTypeToggleList[0].m_shopItemType;
            }
        }

        #region Event

        /// <summary>
        /// Raises the same event as a real header click, so code can simulate the click.
        /// </summary>
        public void TriggerButtonClickEvent()
        {
            if (EventOnItemCategoryButtonClick != null)
            {
                EventOnItemCategoryButtonClick(m_shopItemCategory);
            }
        }
        
        /// <summary>
        /// "Selected" here means the category's type list is open.
        /// </summary>
        public bool IsSelected()
        {
            return m_categoryIsOpen;
        }

        /// <summary>
        /// Drops every subscriber of both events and clears each pooled toggle; the pool list
        /// itself is kept.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            EventOnItemCategoryButtonClick = null;
            EventOnItemTypeToggleSelected = null;
            foreach (var shopItemTypeToggleUIController in m_shopItemTypeToggleList)
            {
                shopItemTypeToggleUIController.Clear();
            }
        }
        
        /// <summary>
        /// Registered as the header button's click listener in OnBindFiledsCompleted.
        /// </summary>
        private void OnItemCategoryButtonClick(UIControllerBase ctrl)
        {
            if (EventOnItemCategoryButtonClick != null)
            {
                EventOnItemCategoryButtonClick(m_shopItemCategory);
            }
        }

        /// <summary>
        /// Forwards the toggle's item type unchanged to this row's subscribers.
        /// </summary>
        private void OnShopItemTypeToggleSelected(int itemType)
        {
            if (EventOnItemTypeToggleSelected != null)
            {
                EventOnItemTypeToggleSelected(itemType);
            }
        }

        #endregion
    }
}

using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A category of the guild storage menu tree (its MenuItemData is the GuildStoreTabType):
    /// its name and icon, whether it is the category in use, and the item types under it when
    /// expanded.
    /// </summary>
    public sealed class GuildItemCategoryMenuItemUIController : CommonMenuItemUIController
    {
        private const string StateNormal = "Normal";
        private const string StateSelected = "Choose";
        private const string StateExpand = "Open";
        private const string StateFold = "Close";
        private const string StateDisable = "Gray";

        private bool m_canClick = true;

        [AutoBind("./CategoryTitle", AutoBindAttribute.InitState.NotInit, false)]
        public Button CategoryButton;
        [AutoBind("./CategoryTitle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CategoryStateCtrl;
        [AutoBind("./CategoryTitle/Arrow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ArrowStateCtrl;
        [AutoBind("./CategoryTitle/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CategoryNameText;
        [AutoBind("./CategoryTitle/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CategoryIconImage;

        public GuildItemListUIController.GuildStoreTabType TabType
        {
            get { return (GuildItemListUIController.GuildStoreTabType)MenuItemData; }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            CategoryButton.onClick.AddListener(OnCategoryButtonClick);
        }

        /// <summary>
        /// A category that may not be clicked (no storage permission) shows gray and keeps its
        /// clicks to itself.
        /// </summary>
        public void SetMenuItemCanClick(bool canClick)
        {
            m_canClick = canClick;
            CategoryStateCtrl.SetToUIStateExtra(canClick ? StateNormal : StateDisable, false, true);
        }

        /// <summary>
        /// In storage mode the category of the tab in use shows selected; in wallet mode none
        /// does.
        /// </summary>
        public void SetSelectedStoreTabState(GuildItemListUIController.GuildStoreTabType selectedTab, bool isStoreMode)
        {
            m_canClick = true;
            bool isSelected = isStoreMode && TabType == selectedTab;
            CategoryStateCtrl.SetToUIStateExtra(isSelected ? StateSelected : StateNormal, false, true);
        }

        /// <summary>
        /// Selects the child item type with the index and clears the others.
        /// </summary>
        public void SetChildSelected(int itemTypeIndex)
        {
            foreach (var child in m_childs)
            {
                var data = child.MenuItemData as GuildItemTypeMenuItemData;
                child.SetSelect(data != null && data.m_itemTypeIndex == itemTypeIndex);
            }
        }

        private void OnCategoryButtonClick()
        {
            if (!m_canClick)
            {
                return;
            }
            OnMenuItemClick();
        }

        protected override void OnMenuItemFill(object data, Dictionary<string, Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            var tabType = (GuildItemListUIController.GuildStoreTabType)data;
            CategoryNameText.text = StringFormatUtil.GetGuildItemStoreTabName(tabType);
            string iconPath = StringFormatUtil.GetGuildItemStoreTabSpriteIconPath(tabType);
            if (!string.IsNullOrEmpty(iconPath))
            {
                CategoryIconImage.sprite = CommonUIUtil.GetSpriteFromCache(assetDict, iconPath, true);
            }
        }

        protected override void SwitchMenuItemExpandImp()
        {
            ArrowStateCtrl.SetToUIStateExtra(m_isExpand ? StateExpand : StateFold, false, true);
        }

        protected override string GetChildMenuItemAssetName()
        {
            return "GuildItemTypeMenuItem";
        }
    }
}

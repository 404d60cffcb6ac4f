/*
 * Builds a category menu from a map of store tab types to item-type entries. CreateAllToggle
 * copies each pair into an ordered tab list and its own map, turns the tab list into menu data,
 * and has the base class create one child per tab from the "GuildItemCategoryMenuItem" asset.
 * Child lookups and state updates walk m_childs, casting each MenuItemData back to a tab type or
 * each child to GuildItemCategoryMenuItemUIController. OnBindFiledsCompleted registers the
 * unused-item root, level, toggle group and click handler, and menu clicks are raised again
 * through EventOnMenuItemClick.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One item-type entry under a tab; the type menu item shows m_itemTypeName as its label.
    /// </summary>
    public class GuildItemTypeMenuItemData
    {
        public int m_itemTypeIndex;
        public string m_itemTypeName;
    }

    public sealed class GuildItemMenuTreeUIController : CommonMenuRootUIController
    {
        #region AutoBind Fields

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public ToggleGroup GuildItemMenuTreeToggleGroup;

        [AutoBind("./UnusedMenuItemRoot", AutoBindAttribute.InitState.NotInit)]
        public RectTransform UnusedMenuItemRoot;

        #endregion

        private List<GuildItemListUIController.GuildStoreTabType> m_guildItemTabTypeList =
            new List<GuildItemListUIController.GuildStoreTabType>();
        private Dictionary<GuildItemListUIController.GuildStoreTabType, List<GuildItemTypeMenuItemData>>
            m_tabType2ItemTypeDic = new
            Dictionary<GuildItemListUIController.GuildStoreTabType, List<GuildItemTypeMenuItemData>>();
        private Dictionary<string, UnityEngine.Object> m_assetDict;


        public readonly int m_menuItemCategoryLevel = 1;
        public readonly int m_menuItemTypeLevel = 2;

        
        /// <summary>
        /// Adds to the existing collections without clearing them, so a second call with a key
        /// already present throws from Dictionary.Add. Tab order follows the enumeration order of
        /// the passed dictionary.
        /// </summary>
        public void CreateAllToggle(
            Dictionary<GuildItemListUIController.GuildStoreTabType, List<GuildItemTypeMenuItemData>> category2ItemTypeDic, 
            Dictionary<string, UnityEngine.Object> resDic
            )
        {
            m_assetDict = resDic;
            foreach (var kvPair in category2ItemTypeDic)
            {
                m_guildItemTabTypeList.Add(kvPair.Key);
                m_tabType2ItemTypeDic.Add(kvPair.Key, kvPair.Value);
            }
            var dataList = GenerateDataList(m_guildItemTabTypeList);
            this.CreateChildMenuItems(dataList, m_assetDict);
        }

        /// <summary>
        /// Linear scan returning the first child whose data matches the tab; returns null when none
        /// matches or when that child is not a GuildItemCategoryMenuItemUIController.
        /// </summary>
        public GuildItemCategoryMenuItemUIController GetGuildItemCategoryMenuItemUIControllerByType(
            GuildItemListUIController.GuildStoreTabType tab)
        {
            foreach (var itemCtrl in m_childs)
            {
                if ((GuildItemListUIController.GuildStoreTabType)itemCtrl.MenuItemData == tab)
                {
                    return itemCtrl as GuildItemCategoryMenuItemUIController;
                }
            }

            return null;
        }

        /// <summary>
        /// With permission, every category child gets its selected state from lastTab and
        /// isStoreMode; without it, every child is made unclickable and its selection is left
        /// untouched.
        /// </summary>
        public void UpdateMenuItemCategorySelectedState(
            GuildItemListUIController.GuildStoreTabType lastTab, bool isStoreMode, bool hasPermission)
        {
            foreach (var itemCtrl in m_childs)
            {
                if (hasPermission)
                {
                    (itemCtrl as GuildItemCategoryMenuItemUIController).SetSelectedStoreTabState(lastTab, isStoreMode);
                }

                else
                {
                    (itemCtrl as GuildItemCategoryMenuItemUIController).SetMenuItemCanClick(false);
                }


            }
        }


        #region Event

        public event Action<CommonMenuItemUIController> EventOnMenuItemClick;

        #endregion

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Registers the type level (2), so the root knows where to park freed items and which
            // toggle group its children share.
            InitRootInfo(UnusedMenuItemRoot, m_menuItemTypeLevel, GuildItemMenuTreeToggleGroup, OnMenuItemClick);
        }

        protected override string GetChildMenuItemAssetName()
        {
            return "GuildItemCategoryMenuItem";
        }

        private void OnMenuItemClick(CommonMenuItemUIController menuCtrl)
        {
            if (EventOnMenuItemClick != null)
            {
                EventOnMenuItemClick(menuCtrl);
            }
        }

    }
}

/*
 * Drives a two-level trade menu, with type headers at the top level and trade item leaves beneath
 * them. UpdateMenuTree stores the type list, the per-type item lists and the asset dictionary,
 * then builds only the headers; the leaves are built from the dictionary when Expand opens a type.
 * Clicks come back through OnMenuItemClick, which Initialize hands to the base class before the
 * tree is filled. A type click only raises EventOnTypeItemClick, while a leaf click updates the
 * selection and raises EventOnTradeItemClick. m_curSelectedTradeItemData and m_curSelectedTypeCtrl
 * carry the current selection between Expand, SetInitState and clicks, and they decide which
 * header shows the "Choose" state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeItemMenuTreeRootUIController : CommonMenuRootUIController
    {
        /// <summary>
        /// When false, leaf clicks change no selection and raise no EventOnTradeItemClick; type
        /// clicks are not gated by it.
        /// </summary>
        private bool m_responseToUIEvent = true;
        protected List<TradeItemTypeMenuItemData> m_tradeItemTypeMenuItemDataList = new List<TradeItemTypeMenuItemData>();
        /// <summary>
        /// Per-type leaf data keyed by m_typeId. Expand reads it with the indexer, so every type
        /// that can be opened needs an entry or a KeyNotFoundException is thrown.
        /// </summary>
        protected Dictionary<int, List<TradeItemMenuItemData>> m_tradeItemMenuItemDataDic = new Dictionary<int, List<TradeItemMenuItemData>>();
        /// <summary>
        /// Raised with the clicked leaf's m_itemId, after the selection fields have been updated.
        /// </summary>
        public event Action<int> EventOnTradeItemClick;
        /// <summary>
        /// Raised with the header's type id and its current IsExpand flag; this class's handler
        /// does not itself open or close the header.
        /// </summary>
        public event Action<int, bool> EventOnTypeItemClick;
        /// <summary>
        /// Stop flag for TraversalRecurse, cleared by SetInitializedSelectedState before each walk.
        /// </summary>
        bool m_isTraversalRecurseFinish = false;
        protected Dictionary<string, UnityEngine.Object> m_assetDict;

        [AutoBind("./UnusedMenuItemRoot")] public Transform m_unusedMenuItemRoot;
        public ToggleGroup m_menuLeafItemToggleGroup;
        protected const int MenuRootLevel = 0;
        protected const int MenuTradeItemTypeLevel = 1;
        protected const int MenuTradeItemlLevel = 2;
        TradeItemTypeMenuItemUIController m_curSelectedTypeCtrl;
        TradeItemMenuItemData m_curSelectedTradeItemData;

        /// <summary>
        /// OnMenuItemClick is this class's only route from a menu click to the type and leaf
        /// handlers, so this must run before the tree is filled.
        /// </summary>
        public void Initialize(ToggleGroup menuLeafItemToggleGroup)
        {
            m_menuLeafItemToggleGroup = menuLeafItemToggleGroup;
            base.InitRootInfo(m_unusedMenuItemRoot, MenuTradeItemlLevel, m_menuLeafItemToggleGroup, OnMenuItemClick);
        }

        /// <summary>
        /// All three data references are nulled, so Expand needs UpdateMenuTree to supply new data
        /// before it can run again.
        /// </summary>
        public void ClearMenuTree()
        {
            m_tradeItemTypeMenuItemDataList = null;
            m_tradeItemMenuItemDataDic = null;
            m_assetDict = null;
            FreeAllChildMenuItem();
        }


        /// <summary>
        /// The lists and the dictionary are kept by reference, not copied, and only the type
        /// headers are created here.
        /// </summary>
        public void UpdateMenuTree(List<TradeItemTypeMenuItemData> tradeItemTypeMenuItemDataList, Dictionary<int, List<TradeItemMenuItemData>> tradeItemMenuItemDataDic, Dictionary<string, UnityEngine.Object> assetDic)
        {
            ClearMenuTree();
            m_tradeItemTypeMenuItemDataList = tradeItemTypeMenuItemDataList;
            m_tradeItemMenuItemDataDic = tradeItemMenuItemDataDic;
            m_assetDict = assetDic;

            GenerateMenuTree();
        }

        /// <summary>
        /// Finds the first header whose m_typeId matches and makes each of its current leaf
        /// controllers redraw from its own stored data. itemData only picks the type, and its other
        /// fields are not applied.
        /// </summary>
        public void UpdateMenuTreeItemState(TradeItemMenuItemData itemData)
        {
            var childs = this.m_childs;
            foreach (var item in childs)
            {
                var typeItemCtrl = item as TradeItemTypeMenuItemUIController;

                if (typeItemCtrl.GetItemData().m_typeId == itemData.m_typeId)
                {
                    var typeChilds = item.GetChilds();
                    foreach (var typeItem in typeChilds)
                    {
                        var itemCtrl = typeItem as TradeItemMenuItemUIController;
                        var data = itemCtrl.GetItemData();
                        itemCtrl.UpdateMenuItem(data);
                    }

                    return;
                }
            }
        }


        /// <summary>
        /// Same refresh as the leaf overload, but keyed by a type's data.
        /// </summary>
        public void UpdateMenuTreeItemState(TradeItemTypeMenuItemData itemData)
        {
            var childs = this.m_childs;
            foreach (var item in childs)
            {
                var typeItemCtrl = item as TradeItemTypeMenuItemUIController;

                if (typeItemCtrl.GetItemData().m_typeId == itemData.m_typeId)
                {
                    var typeChilds = item.GetChilds();
                    foreach (var typeItem in typeChilds)
                    {
                        var itemCtrl = typeItem as TradeItemMenuItemUIController;
                        var data = itemCtrl.GetItemData();
                        itemCtrl.UpdateMenuItem(data);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Nothing is expanded directly. Each header goes through OnTradeItemTypeClick, so
        /// EventOnTypeItemClick fires once per header with that header's current IsExpand flag.
        /// </summary>
        public void ExpandAll()
        {
            var childs = this.m_childs;

            foreach (var item in childs)
            {
                if (item is TradeItemTypeMenuItemUIController)
                {
                    this.OnTradeItemTypeClick(item as TradeItemTypeMenuItemUIController);
                }
            }
        }

        public void SetInitState(TradeItemMenuItemData itemData)
        {
            // If the user already has any type open, the existing state is left untouched.
            var anyExpanded = m_childs.Any(item => item.IsExpand);

            if (anyExpanded)
                return;

            // Everything is collapsed first, so Expand below, which toggles, is sure to open the
            // target type.
            ClearAllState();

            CommonMenuItemUIController typeCtrl = GetTypeCtrl(itemData.m_typeId);
            var typeItemCtrl = typeCtrl as TradeItemTypeMenuItemUIController;

            if (typeItemCtrl == null)
            {
                return;
            }

            // Expand also builds the leaves, reselects a stored selection if one exists, closes
            // the other headers and sets this header's state.
            Expand(typeItemCtrl);

            CommonMenuItemUIController itemCtrl = GetItemCtrl(typeCtrl, itemData.m_itemId);
            var menuItemCtrl = itemCtrl as TradeItemMenuItemUIController;
            if (menuItemCtrl == null)
            {
                return;
            }

            menuItemCtrl.ItemToggle.isOn = true;

            // Stored after the toggle so that later Expand and header-state calls treat this leaf
            // as the current selection.
            m_curSelectedTradeItemData = menuItemCtrl.GetItemData();
            m_curSelectedTypeCtrl = typeItemCtrl;
        }

        /// <summary>
        /// Linear search of the top-level children. Null entries are skipped, and null is returned
        /// when no type matches.
        /// </summary>
        private CommonMenuItemUIController GetTypeCtrl(int typeID)
        {
            CommonMenuItemUIController result = null;
            var childs = m_childs;
            foreach (var item in childs)
            {
                if (item == null)
                    continue;

                var typeItem = item as TradeItemTypeMenuItemUIController;
                var itemTypeID = typeItem.GetItemData().m_typeId;
                if (itemTypeID == typeID)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same search within one header's children, matching on m_itemId instead.
        /// </summary>
        private CommonMenuItemUIController GetItemCtrl(CommonMenuItemUIController typeCtrl, int itemID)
        {
            CommonMenuItemUIController result = null;
            var childs = typeCtrl.GetChilds();

            foreach (var item in childs)
            {
                if (item == null)
                    continue;

                var typeItem = item as TradeItemMenuItemUIController;
                var itemTypeID = typeItem.GetItemData().m_itemId;
                if (itemTypeID == itemID)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// SwitchMenuItemExpand toggles, hence the IsExpand check: open headers are closed, and
        /// every header is reset to "Normal".
        /// </summary>
        private void ClearAllState()
        {
            TradeItemTypeMenuItemUIController curTypeCtrl = null;
            var childs = m_childs;
            foreach (var item in childs)
            {
                curTypeCtrl = item as TradeItemTypeMenuItemUIController;

                if (curTypeCtrl.IsExpand)
                {
                    curTypeCtrl.SwitchMenuItemExpand();
                }

                curTypeCtrl.SetTypeItemState("Normal");
            }
        }

        /// <summary>
        /// The order matters. The item data is stored before SetTypeMenuStateInternal, which logs
        /// an error and returns while that data is null. m_curSelectedTypeCtrl is overwritten only
        /// afterwards, so the previous header can still be reset. Example: moving from a leaf of
        /// type 2 to a leaf under open type 5 sets header 2 to "Normal", leaves header 5 as it is,
        /// and collapses header 2 if it is open.
        /// </summary>
        private void SelectItemInternal(TradeItemMenuItemUIController itemCtrl)
        {
            m_curSelectedTradeItemData = itemCtrl.GetItemData();
            var nextTypeCtrl = GetTypeItemCtrl(m_curSelectedTradeItemData);
            SetTypeMenuStateInternal(m_curSelectedTypeCtrl, nextTypeCtrl);
            SetPreviousTypeExpandState(nextTypeCtrl);
            m_curSelectedTypeCtrl = nextTypeCtrl;
        }

        /// <summary>
        /// 设置显示菜单左侧列表已选中的状态
        /// </summary>
        public void SetInitializedSelectedState()
        {
            // The walk is depth first from this root and turns on the first leaf controller it
            // finds; only leaves already created, for example by Expand, can be found.
            m_isTraversalRecurseFinish = false;
            this.TraversalRecurse(this, (menuItemCtrl) =>
            {
                if (menuItemCtrl is TradeItemMenuItemUIController)
                {
                    m_isTraversalRecurseFinish = true;
                    (menuItemCtrl as TradeItemMenuItemUIController).ItemToggle.isOn = true;
                }
            });
        }

        public void EnableUIResponse(bool value)
        {
            m_responseToUIEvent = value;
        }

        /// <summary>
        /// A node is processed before its children. The stop flag is checked only on entry, so once
        /// it is set, every later call returns at once.
        /// </summary>
        void TraversalRecurse(CommonMenuItemUIController menuItem, Action<CommonMenuItemUIController> processFunc)
        {
            if (m_isTraversalRecurseFinish)
                return;

            processFunc(menuItem);

            foreach (var item in menuItem.GetChilds())
            {
                TraversalRecurse(item, processFunc);
            }
        }

        /// <summary>
        /// Builds the top-level headers only; leaf controllers are created per type later, in
        /// Expand.
        /// </summary>
        private void GenerateMenuTree()
        {
            base.CreateChildMenuItems(GenerateDataList(m_tradeItemTypeMenuItemDataList), m_assetDict);
        }

        /// <summary>
        /// Dispatches by controller type, and any other controller type is ignored.
        /// </summary>
        void OnMenuItemClick(CommonMenuItemUIController menuCtrl)
        {
            if (menuCtrl is TradeItemTypeMenuItemUIController)
            {
                this.OnTradeItemTypeClick(menuCtrl as TradeItemTypeMenuItemUIController);
            }
            else if (menuCtrl is TradeItemMenuItemUIController)
            {
                this.OnTradeItemClick(menuCtrl as TradeItemMenuItemUIController);
            }
        }

        /// <summary>
        /// Turns on the first child whose type id and item id both match. If none matches, nothing
        /// changes.
        /// </summary>
        public void SelectSpecialItem(TradeItemTypeMenuItemUIController typeMenuItemCtrl, TradeItemMenuItemData specialItemData)
        {
            var childs = typeMenuItemCtrl.GetChilds();

            foreach (var item in childs)
            {
                var itemUIData = item.MenuItemData as TradeItemMenuItemData;

                if (itemUIData.m_typeId == specialItemData.m_typeId&&
                    itemUIData.m_itemId== specialItemData.m_itemId)
                {
                    (item as TradeItemMenuItemUIController).ItemToggle.isOn = true;

                    break;
                }
            }
        }

        private void OnTradeItemTypeClick(TradeItemTypeMenuItemUIController typeMenuItemCtrl)
        {
            if (this.EventOnTypeItemClick != null)
                this.EventOnTypeItemClick(typeMenuItemCtrl.GetItemData().m_typeId, typeMenuItemCtrl.IsExpand);
        }

        /// <summary>
        /// GetTypeCtrlFromID returns null when no header has this id.
        /// </summary>
        public void Expand(int typeId)
        {
            TradeItemTypeMenuItemUIController typeMenuItemCtrl = GetTypeCtrlFromID(typeId);
            this.Expand(typeMenuItemCtrl);
        }

        /// <summary>
        /// This toggles rather than opens, so calling it on an open header closes it. When the
        /// header ends up open, its leaves are built from m_tradeItemMenuItemDataDic, the stored
        /// selection is turned back on if it belongs here, and every other header is collapsed. The
        /// header state is refreshed in both cases.
        /// </summary>
        public void Expand(TradeItemTypeMenuItemUIController typeMenuItemCtrl)
        {
            typeMenuItemCtrl.SwitchMenuItemExpand();
            if (typeMenuItemCtrl.IsExpand)
            {
                var childData = (TradeItemTypeMenuItemData)typeMenuItemCtrl.MenuItemData;
                typeMenuItemCtrl.CreateChildMenuItems(base.GenerateDataList(this.m_tradeItemMenuItemDataDic[childData.m_typeId]), this.m_assetDict);

                if (m_curSelectedTradeItemData != null)
                {
                    this.SelectSpecialItem(typeMenuItemCtrl, m_curSelectedTradeItemData);
                }

                this.SetPreviousTypeExpandState(typeMenuItemCtrl);
            }

            this.SetTypeItemSelectState(typeMenuItemCtrl);
        }

        private TradeItemTypeMenuItemUIController GetTypeCtrlFromID(int id)
        {
            TradeItemTypeMenuItemUIController typeCtrl = null;
            var childs = this.m_childs;
            foreach (var item in childs)
            {

                var typeItem = item as TradeItemTypeMenuItemUIController;

                if (typeItem.GetItemData().m_typeId == id)
                {
                    typeCtrl = typeItem;
                    break;
                }
            }
            return typeCtrl;
        }

        /// <summary>
        /// Sets the "Normal" or "Choose" look of the previous header and of this one. A collapsed
        /// header shows "Choose" only if it owns the selected leaf, and an open header shows
        /// "Normal". Example: the selected leaf has type 3, m_curSelectedTypeCtrl is header 3, and
        /// header 5 is opened, so header 3 becomes "Choose" and header 5 "Normal".
        /// m_curSelectedTypeCtrl is not changed here.
        /// </summary>
        private void SetTypeItemSelectState(TradeItemTypeMenuItemUIController nextTypeItemCtrl)
        {
            // Nothing is selected yet, so no header needs a highlight.
            if (m_curSelectedTradeItemData == null)
                return;

            if (m_curSelectedTypeCtrl == nextTypeItemCtrl)
            {
            }
            //恢复前一次的选中类型按钮的状态
            else if (m_curSelectedTypeCtrl != null)
            {
                int curTypeItemId = m_curSelectedTypeCtrl.GetItemData().m_typeId;
                //当前选中道具是选中类型的子物品
                if (m_curSelectedTradeItemData.m_typeId == curTypeItemId)
                {
                    m_curSelectedTypeCtrl.SetTypeItemState("Choose");
                }
                else
                {
                    m_curSelectedTypeCtrl.SetTypeItemState("Normal");
                }
            }

            //点击的是折叠的类型按钮
            if (nextTypeItemCtrl.IsExpand)
            {
                nextTypeItemCtrl.SetTypeItemState("Normal");
            }
            else
            {
                int nextTypeItemId = nextTypeItemCtrl.GetItemData().m_typeId;
                //当前选中道具是选中类型的子物品
                if (m_curSelectedTradeItemData.m_typeId == nextTypeItemId)
                {
                    nextTypeItemCtrl.SetTypeItemState("Choose");
                }
                else
                {
                    nextTypeItemCtrl.SetTypeItemState("Normal");
                }
            }
        }

        private void OnTradeItemClick(TradeItemMenuItemUIController menuCtrl)
        {
            if (m_responseToUIEvent)
            {
                this.SelectItemInternal(menuCtrl);

                if (this.EventOnTradeItemClick != null)
                {
                    this.EventOnTradeItemClick(m_curSelectedTradeItemData.m_itemId);
                }
            }
        }
        /// <summary>
        /// 设置折叠上一次展开的菜单选项
        /// </summary>
        private void SetPreviousTypeExpandState(TradeItemTypeMenuItemUIController nextTypeCtrl)
        {
            // Leaves at most nextTypeCtrl open, because every other open header is collapsed.
            var childs = this.m_childs;

            foreach (var item in childs)
            {
                if (item == nextTypeCtrl)
                    continue;

                if (item.IsExpand)
                {
                    item.SwitchMenuItemExpand();
                }
            }
        }

        /// <summary>
        /// 设置菜单选项状态
        /// </summary>
        private void SetTypeMenuStateInternal(TradeItemTypeMenuItemUIController curTypeCtrl, TradeItemTypeMenuItemUIController nextTypeCtrl)
        {
            if (m_curSelectedTradeItemData == null)
            {
                Debug.LogError("TradeItemMenuItemRootUIController.SetTypeMenuInternal Error");
                return;
            }

            // Nothing changes while the selection stays under the same header.
            if (curTypeCtrl != nextTypeCtrl)
            {
                if (curTypeCtrl != null)
                {
                    curTypeCtrl.SetTypeItemState("Normal");
                }

                // An open header keeps its state; only a collapsed one is marked "Choose".
                if (!nextTypeCtrl.IsExpand)
                {
                    nextTypeCtrl.SetTypeItemState("Choose");
                }
            }
        }

        /// <summary>
        /// Matches on the header's MenuItemData type id and returns null when no header has the
        /// item's type.
        /// </summary>
        private TradeItemTypeMenuItemUIController GetTypeItemCtrl(TradeItemMenuItemData itemData)
        {
            TradeItemTypeMenuItemUIController typeItemCtrl = null;
            var childs = m_childs;
            foreach (var item in childs)
            {
                int typeID = (item.MenuItemData as TradeItemTypeMenuItemData).m_typeId;

                if (typeID == itemData.m_typeId)
                {
                    typeItemCtrl = item as TradeItemTypeMenuItemUIController;
                    break;
                }
            }
            return typeItemCtrl;
        }
    }
}

/*
 * Drives one node of a tree menu whose nodes are reused through a shared pool. Each node keeps its
 * parent, an ordered child list and a key holding its level and its index among its siblings.
 * Tree-wide settings (pool root, click callback, leaf level, toggle group) come from the parent
 * chain up to the root and are cached on first use. CreateChildMenuItems resizes the children to
 * match a data list, taking pooled items of the right level before creating new ones from an
 * asset, and then fills them in order. Collapsing a node, or freeing it, returns its whole subtree
 * to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonMenuItemUIController : UIControllerBase
    {
        protected CommonMenuItemKey m_menuKey = new CommonMenuItemKey();
        /// <summary>
        /// Level is 0 at the root and rises by one per generation; index is the position among
        /// siblings and is reassigned every time the parent fills its children.
        /// </summary>
        public class CommonMenuItemKey
        {
            public int m_menuLevel;
            public int m_menuIndex;
        }

        /// <summary>
        /// Reached only through MenuTreeInfo, which fills it on first use.
        /// </summary>
        protected CommonMenuTreeInfo m_menuTreeInfo;
        /// <summary>
        /// 树状菜单至于树根的的层次信息
        /// </summary>
        public class CommonMenuTreeInfo
        {
            /// <summary>
            /// 回收的菜单条目的根节点
            /// </summary>
            public Transform m_unusedMenuItemRoot;

            /// <summary>
            /// 菜单条目点击时的回调函数
            /// </summary>
            public Action<CommonMenuItemUIController> m_onMenuItemClick;

            /// <summary>
            /// 这个叶子节点在菜单树种的层次
            /// </summary>
            public int m_leafItemLevel;

            /// <summary>
            /// 叶子节点UI Toggle Group
            /// </summary>
            public ToggleGroup m_leafItemToggleGroup;
        }

        /// <summary>
        /// 生成此节点到根节点全路径上的key
        /// </summary>
        /// <param name="menuKeyList">保存菜单key的列表, 越靠近根节点key越靠近表头</param>
        public void GenerateSelfMenuKeyList(List<CommonMenuItemKey> menuKeyList)
        {
            // Recursing before the Add puts the root's key first: for root (0,0) → second child →
            // fourth grandchild the list becomes [(0,0),(1,1),(2,3)].
            if (m_parent != null)
            {
                m_parent.GenerateSelfMenuKeyList(menuKeyList);
            }
            // The key object itself is added, not a copy, so a later SetMenuIndex on this node
            // also shows up in lists built earlier.
            menuKeyList.Add(m_menuKey);
        }

        /// <summary>
        /// Null for the root; a freed item keeps its old parent until CreateChildMenuItems on its
        /// new parent sets it again.
        /// </summary>
        protected CommonMenuItemUIController m_parent;
        /// <summary>
        /// Order matches the data list last passed to CreateChildMenuItems, and each child's
        /// m_menuIndex is its position here.
        /// </summary>
        protected List<CommonMenuItemUIController> m_childs = new List<CommonMenuItemUIController>();
        protected bool m_isExpand;

        /// <summary>
        /// 设置是否选择了此菜单条目（只对叶子节点有效）
        /// </summary>
        public void SetSelect(bool isSelect)
        {
            // The root is never a leaf, so calling this on the root does nothing.
            if (!IsLeafMenuItem())
            {
                return;
            }
            // Returning early means OnSelectImp runs only when the state actually changes.
            if (m_isSelect == isSelect)
            {
                return;
            }
            m_isSelect = isSelect;
            OnSelectImp();
        }

        public bool IsSelected()
        {
            return m_isSelect;
        }
        protected bool m_isSelect;

        /// <summary>
        /// 设置菜单条目是否展开（只对非叶子节点有效）
        /// </summary>
        public void SetMenuItemExpand(bool isExpand)
        {
            if (IsLeafMenuItem())
            {
                return;
            }
            m_isExpand = isExpand;
            // Collapsing sends the whole subtree to the pool before the hook runs; expanding
            // creates no children, so CreateChildMenuItems still has to be called.
            if (!m_isExpand)
            {
                FreeAllChildMenuItem();
            }
            SwitchMenuItemExpandImp();
        }

        /// <summary>
        /// 切换菜单条目的展开关系（只对非叶子节点有效）
        /// </summary>
        public void SwitchMenuItemExpand()
        {
            SetMenuItemExpand(!m_isExpand);
        }

        /// <summary>
        /// 创建或分配子菜单条目（只对非叶子节点有效）
        /// </summary>
        public void CreateChildMenuItems(List<object> dataList,
            Dictionary<string, UnityEngine.Object> assetDict)
        {
            // A null or empty list empties the node and sends every child to the pool.
            if (dataList == null || dataList.Count == 0)
            {
                FreeAllChildMenuItem();
                return;
            }

            if (dataList.Count > m_childs.Count)
            {
                // 还需要创建菜单条目
                int createCount = dataList.Count - m_childs.Count;
                // Once one pool scan finds nothing, later iterations go straight to the asset
                // instead of scanning again.
                bool allowAllocFromUnusedList = true;
                for (int createIndex = 0; createIndex < createCount; createIndex++)
                {
                    CommonMenuItemUIController itemCtrl = null;
                    if (allowAllocFromUnusedList)
                    {
                        // 尝试从未使用的, 回收起来的条目中分配
                        itemCtrl = AllocChildMenuItemFromUnusedList();
                    }
                    if (itemCtrl == null)
                    {
                        allowAllocFromUnusedList = false;
                        // 只好从Asset中创建
                        itemCtrl = CreateChildMenuItemFormAsset();
                    }
                    if (itemCtrl != null)
                    {
                        // 重新设置父节点
                        itemCtrl.transform.SetParent(this.transform, false);

                        // 添加到chlids列表中
                        m_childs.Add(itemCtrl);

                        // Must come before Init, because Init's leaf check and its MenuTreeInfo
                        // lookup both go through the parent.
                        itemCtrl.SetParent(this);

                        itemCtrl.Init();
                    }
                }
            }
            else if (dataList.Count < m_childs.Count)
            {
                // 少了, 需要回收一些
                int shouldFreeSize = m_childs.Count - dataList.Count;
                // Children are freed from the end of the list, so the items that remain keep
                // indices 0 to n-1.
                while (shouldFreeSize > 0)
                {
                    --shouldFreeSize;

                    CommonMenuItemUIController itemCtrl = m_childs[m_childs.Count - 1];
                    FreeChildMenuItem(itemCtrl);
                }
            }

            // Counts can still differ if a creation returned null: with 5 data entries, 2
            // children, 1 matching pooled item and no asset, 3 children exist and none are filled
            // or activated.
            if (m_childs.Count == dataList.Count)
            {
                for (int index = 0; index < m_childs.Count; ++index)
                {
                    var menuItem = m_childs[index];
                    // Pooled items are inactive, so reused or new children have to be switched on
                    // here.
                    menuItem.gameObject.SetActive(true);
                    menuItem.SetMenuIndex(index);
                    menuItem.OnMenuItemFill(dataList[index], assetDict);
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller alter this node's
        /// children.
        /// </summary>
        public List<CommonMenuItemUIController> GetChilds()
        {
            return m_childs;
        }
        protected virtual void Init()
        {
            // 如果是叶子节点, 完成一些初始化
            if (IsLeafMenuItem())
            {
                var toggle = GetComponent<Toggle>();
                if (toggle != null)
                {
                    // Leaves share one toggle group, which makes their toggles act as a single
                    // choice.
                    toggle.group = this.MenuTreeInfo.m_leafItemToggleGroup;
                }
            }
        }

        protected void SetMenuLevel(int level)
        {
            m_menuKey.m_menuLevel = level;
        }

        protected void SetMenuIndex(int index)
        {
            m_menuKey.m_menuIndex = index;
        }

        protected void SetParent(CommonMenuItemUIController parent)
        {
            m_parent = parent;
        }

        protected virtual void OnMenuItemFill(object data,
            Dictionary<string, UnityEngine.Object> assetDict)
        {
            MenuItemData = data;
        }

        protected void OnMenuItemClick()
        {
            if (EventOnMenuItemClick != null)
            {
                EventOnMenuItemClick(this);
            }
        }

        /// <summary>
        /// Each child empties its own subtree first, so nested items also end up in the pool and
        /// not left under a detached parent.
        /// </summary>
        protected void FreeAllChildMenuItem()
        {
            foreach (CommonMenuItemUIController itemCtrl in m_childs)
            {
                itemCtrl.FreeAllChildMenuItem();

                // 挂接到菜单条目的根节点下
                itemCtrl.transform.SetParent(MenuTreeInfo.m_unusedMenuItemRoot, false);
                itemCtrl.gameObject.SetActive(false);
                itemCtrl.OnFreeToUnusedPool();
            }
            m_childs.Clear();
        }

        protected void FreeChildMenuItem(CommonMenuItemUIController itemCtrl)
        {
            // 挂接到菜单条目的根节点下
            itemCtrl.transform.SetParent(MenuTreeInfo.m_unusedMenuItemRoot, false);
            itemCtrl.gameObject.SetActive(false);
            itemCtrl.OnFreeToUnusedPool();

            // The child is removed from the list last, after its pooling hook has run.
            m_childs.Remove(itemCtrl);
        }
        protected bool IsLeafMenuItem()
        {
            if (m_parent == null)
            {
                return false;
            }
            // With m_leafItemLevel 2, the root is level 0, its children level 1, and its
            // grandchildren level 2 are the leaves.
            return (this.m_menuKey.m_menuLevel == this.MenuTreeInfo.m_leafItemLevel);
        }

        protected CommonMenuItemUIController AllocChildMenuItemFromUnusedList()
        {
            // 尝试从未使用的, 回收起来的条目中分配
            int childLevel = MenuItemKey.m_menuLevel + 1;
            int count = MenuTreeInfo.m_unusedMenuItemRoot.childCount;

            for (int index = 0; index < count; ++index)
            {
                var transform = MenuTreeInfo.m_unusedMenuItemRoot.GetChild(index);
                var itemCtrl = transform.GetComponent<CommonMenuItemUIController>();
                if (itemCtrl != null && itemCtrl.MenuItemKey.m_menuLevel == childLevel)
                {
                    return itemCtrl;
                }
            }

            return null;
        }

        protected CommonMenuItemUIController CreateChildMenuItemFormAsset()
        {
            // The asset name comes from GetChildMenuItemAssetName, so a subclass can use a
            // different prefab per level.
            var go = this.GetAssetInContainer<GameObject>(GetChildMenuItemAssetName());
            if (go == null)
            {
                Debug.LogError(string.Format(
                    "can't find child asset name : {0} , child item must name as {0}",
                    GetChildMenuItemAssetName()));
                return null;
            }

            // The copy is made without a parent; CreateChildMenuItems then moves it under this
            // node.
            var childGO = UnityEngine.Object.Instantiate(go);
            PrefabControllerCreater.CreateAllControllers(childGO);
            var ctrl = childGO.GetComponent<CommonMenuItemUIController>();
            // The level is set only here; pooled items are reused at this same level.
            ctrl.SetMenuLevel(m_menuKey.m_menuLevel + 1);

            // 添加事件处理函数
            ctrl.EventOnMenuItemClick += MenuTreeInfo.m_onMenuItemClick;

            return ctrl;
        }

        private object _MenuItemData;
        public object MenuItemData
        {
            get
            {
                return _MenuItemData;
            }
            private set
            {
                _MenuItemData = value;
            }
        }

        public event Action<CommonMenuItemUIController> EventOnMenuItemClick;

        public CommonMenuTreeInfo MenuTreeInfo
        {
            get
            {
                // A null result is not stored, so a node that has no root above it tries the
                // lookup again on the next access.
                if (m_menuTreeInfo == null)
                {
                    m_menuTreeInfo = GetMenuTreeInfo();
                }
                return m_menuTreeInfo;
            }
        }
        /// <summary>
        /// Walks up the parent chain; only an override, such as the root's, ends the walk with a
        /// real value.
        /// </summary>
        protected virtual CommonMenuTreeInfo GetMenuTreeInfo()
        {
            if (m_parent != null)
            {
                return m_parent.GetMenuTreeInfo();
            }
            return null;
        }

        public CommonMenuItemKey MenuItemKey
        {
            get
            {
                return m_menuKey;
            }
        }
        protected virtual void SwitchMenuItemExpandImp()
        {
        }

        protected virtual void OnFreeToUnusedPool()
        {
            // Freeing collapses the node, which recursively empties any children it still has; for
            // a leaf this call does nothing.
            SetMenuItemExpand(false);
        }

        protected virtual void OnSelectImp()
        {
        }
        public bool IsExpand
        {
            get
            {
                return m_isExpand;
            }
        }

        protected virtual string GetChildMenuItemAssetName()
        {
            return "ChildMenuItemAsset";
        }
    }
}

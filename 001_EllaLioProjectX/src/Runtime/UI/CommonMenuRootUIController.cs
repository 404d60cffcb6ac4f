/*
 * Serves as the top node of the menu tree and holds the tree-wide settings itself, so the
 * parent-chain lookup in descendant nodes stops here. InitRootInfo fills those settings and puts
 * the root at level 0, index 0, and GenerateDataList turns any enumerable into the list that
 * CreateChildMenuItems takes.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonMenuRootUIController : CommonMenuItemUIController
    {
        /// <summary>
        /// Created along with the object, so the root's lookup never returns null, even before
        /// InitRootInfo runs.
        /// </summary>
        protected CommonMenuTreeInfo m_initMenuTreeInfo = new CommonMenuTreeInfo();

        /// <summary>
        /// 将根目录初始化为树根目录
        /// </summary>
        protected virtual void InitRootInfo(Transform unusedMenuItemRoot,
            int leafItemLevel,
            ToggleGroup toggleGroup,
            Action<CommonMenuItemUIController> onMenuItemClick)
        {
            m_initMenuTreeInfo.m_unusedMenuItemRoot = unusedMenuItemRoot;
            m_initMenuTreeInfo.m_onMenuItemClick = onMenuItemClick;
            m_initMenuTreeInfo.m_leafItemLevel = leafItemLevel;
            m_initMenuTreeInfo.m_leafItemToggleGroup = toggleGroup;

            // Level 0 here is what gives created children level 1 and sets how the leaf level is
            // counted.
            m_menuKey.m_menuLevel = 0;
            m_menuKey.m_menuIndex = 0;
        }

        protected override CommonMenuTreeInfo GetMenuTreeInfo()
        {
            return m_initMenuTreeInfo;
        }

        protected List<object> GenerateDataList(System.Collections.IEnumerable dataSrcList)
        {
            var dataList = new List<object>();
            // A null source throws here, since foreach needs an instance.
            foreach (object data in dataSrcList)
            {
                dataList.Add(data);
            }
            return dataList;
        }

        protected ToggleGroup LeafMenuItemToggleGroup { get; private set; }
    }
}

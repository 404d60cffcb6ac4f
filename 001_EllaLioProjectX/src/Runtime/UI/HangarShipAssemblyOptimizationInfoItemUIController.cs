/*
 * Fills one info card from an ItemSupportInfo: it sets the title, then shows one row per item text
 * and one row per description text. Rows are cloned from two template objects only when more are
 * needed than already exist. Rows left over from an earlier, longer list are hidden rather than
 * destroyed, so both pools only grow. OnBindFiledsCompleted hides the templates, so each clone
 * starts inactive until UpdateItemInformation turns on the rows it uses. The panel controller
 * builds each ItemSupportInfo and calls UpdateItemInformation once per visible card.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipAssemblyOptimizationInfoItemUIController : UIControllerBase
    {
        [AutoBind("./Title/TitleText", AutoBindAttribute.InitState.NotInit)]
        public Text m_titleText;
        [AutoBind("./ItemTextGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform m_itemTextGroup;
        [AutoBind("./DescTextGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform m_descTextGroup;
        [AutoBind("./ItemTextGroup/ItemTextItem", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_itemTextItem;
        [AutoBind("./DescTextGroup/DescTextItem", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_descTextItem;

        /// <summary>
        /// Pool of item-text rows; row i shows m_itemTextList[i]. Entries are never removed, and
        /// any beyond the current text count are hidden.
        /// </summary>
        private List<GameObject> m_itemTextGOs = new List<GameObject>();
        /// <summary>
        /// Pool of description rows, handled the same way as m_itemTextGOs: row i shows
        /// m_descTextList[i] and surplus rows are hidden.
        /// </summary>
        private List<GameObject> m_descTextItemGOs = new List<GameObject>();

        public void UpdateItemInformation(
            HangarShipAssemblyOptimizationInfoPanelUIController.ItemSupportInfo info)
        {
            m_titleText.text = info.m_titleText;
            // The whole item group is hidden when there are no item texts or the type is None.
            // Pooled rows keep their old text but are not visible while the group is off.
            if (info.m_itemTextList.Count == 0
                || info.m_type == HangarShipAssemblyOptimizationInfoPanelUIController.
                AssemblyOptimizationInfoType.None)
            {
                UnityUtil.SetGameObjectActive(m_itemTextGroup.gameObject, false);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_itemTextGroup.gameObject, true);
                // Grows the pool to the text count. For example, with 2 rows and 5 texts, rows 3
                // to 5 (indices 2 to 4) are cloned.
                if(m_itemTextGOs.Count < info.m_itemTextList.Count)
                {
                    for (int i = m_itemTextGOs.Count; i < info.m_itemTextList.Count; i++)
                    {
                        // The clone is parented under the group with worldPositionStays false, so
                        // it keeps its local layout values, and it starts inactive like the hidden
                        // template.
                        var go = GameObject.Instantiate(m_itemTextItem, m_itemTextGroup, false);
                        m_itemTextGOs.Add(go);
                    }
                }
                // Loops over the whole pool rather than only the text count, so stale rows get
                // hidden. With 5 rows and 3 texts, rows at indices 3 and 4 are turned off.
                for (int i = 0; i < m_itemTextGOs.Count; i++)
                {
                    if(i < info.m_itemTextList.Count)
                    {
                        UnityUtil.SetGameObjectActive(m_itemTextGOs[i], true);
                        // The state controller is read from the row root, but the Text comes from
                        // the first match in its children.
                        var uiCtrl = m_itemTextGOs[i].GetComponent<CommonUIStateController>();
                        var itemText = m_itemTextGOs[i].GetComponentInChildren<Text>();
                        // Only WeaponItem and EquipItem set a visual state; None cannot reach this
                        // point because of the check above.
                        switch (info.m_type)
                        {
                            case HangarShipAssemblyOptimizationInfoPanelUIController.
                                AssemblyOptimizationInfoType.WeaponItem:
                                uiCtrl.SetToUIStateExtra("WeaponItem", true);
                                break;
                            case HangarShipAssemblyOptimizationInfoPanelUIController.
                                AssemblyOptimizationInfoType.EquipItem:
                                uiCtrl.SetToUIStateExtra("EquipItem", true);
                                break;
                        }
                        itemText.text = info.m_itemTextList[i];
                    }
                    else
                    {
                        UnityUtil.SetGameObjectActive(m_itemTextGOs[i], false);
                    }
                }
            }
            
            // The description group is independent of m_type and is shown whenever there is at
            // least one description line.
            if (info.m_descTextList.Count == 0)
            {
                UnityUtil.SetGameObjectActive(m_descTextGroup.gameObject, false);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_descTextGroup.gameObject, true);
                if(m_descTextItemGOs.Count < info.m_descTextList.Count)
                {
                    for (int i = m_descTextItemGOs.Count; i < info.m_descTextList.Count; i++)
                    {
                        var go = GameObject.Instantiate(m_descTextItem, m_descTextGroup, false);
                        m_descTextItemGOs.Add(go);
                    }
                }
                for (int i = 0; i < m_descTextItemGOs.Count; i++)
                {
                    if (i < info.m_descTextList.Count)
                    {
                        UnityUtil.SetGameObjectActive(m_descTextItemGOs[i], true);
                        // Description rows expect the Text on the row root itself, unlike item
                        // rows, which search their children.
                        var descText = m_descTextItemGOs[i].GetComponent<Text>();
                        descText.text = info.m_descTextList[i];
                    }
                    else
                    {
                        UnityUtil.SetGameObjectActive(m_descTextItemGOs[i], false);
                    }
                }
            }
            
        }

        /// <summary>
        /// Hides both templates so they never appear as extra rows. Clones copy this inactive state
        /// and are activated only when used.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            UnityUtil.SetGameObjectActive(m_itemTextItem, false);
            UnityUtil.SetGameObjectActive(m_descTextItem, false);
        }
    }
}

/*
 * Lays out the tech tree panel using a fixed set of child node controllers under TechItemGroup. It
 * displays either 9 or 12 techs by placing them in fixed slots and hiding the unused ones. The
 * node controllers are collected once, after field binding, and each node's button is routed to
 * OnTechNodeClick. That handler raises EventOnTechNodeClick with the clicked node's TechId. Clear
 * unhooks the nodes and drops all event subscribers. GetTechTreeUIProcess builds the panel's show
 * or close animation.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using ConfigDataTechInfo = EllaLio.ConfigData.ConfigDataTechInfo;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeTreeUIController : UIControllerBase
    {
        [AutoBind("./TechTree/TechItems", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechItemGroup;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtrl;

        /// <summary>
        /// Filled in child order, so index i matches the i-th child of TechItemGroup; the slot
        /// indices in UpdateTechTreeInfo depend on that order.
        /// </summary>
        private List<TechUpgradeTreeNodeUIController> m_techItemNodeCtrlList;
        public event Action<int> EventOnTechNodeClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The null check builds the list only once per controller instance; the list is
            // emptied by Clear but not reset to null.
            if (m_techItemNodeCtrlList == null)
            {
                m_techItemNodeCtrlList = new List<TechUpgradeTreeNodeUIController>();
                for (int i = 0; i < TechItemGroup.transform.childCount; i++)
                {
                    GameObject go = TechItemGroup.transform.GetChild(i).gameObject;
                    var ctrl = go.GetComponent<TechUpgradeTreeNodeUIController>();
                    // Binds each node's fields before its button listener is set, since the
                    // listener is looked up by the bound field name.
                    ctrl.BindFields();
                    ctrl.SetButtonClickListener("TechItemButton", OnTechNodeClick);
                    m_techItemNodeCtrlList.Add(ctrl);
                }
            }
        }

        public CommonUIStateEffectProcess GetTechTreeUIProcess(bool isShow, bool isImmediate = false)
        {
            // Uses the panel state "Show" or "Close"; the final argument is passed through to the
            // effect info unchanged.
            UIPlayingEffectInfo modeInfo = new UIPlayingEffectInfo(PanelUIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    modeInfo);
        }

        public override void Clear()
        {
            // Removes each node's listener before clearing it, so no click reaches this controller
            // after Clear.
            foreach (var techItemNodeCtrl in m_techItemNodeCtrlList)
            {
                techItemNodeCtrl.SetButtonClickListener("TechItemButton", null);
                techItemNodeCtrl.Clear();
            }
            m_techItemNodeCtrlList.Clear();

            // Dropping every subscriber means the owner must subscribe again after Clear.
            EventOnTechNodeClick = null;
        }

        public void UpdateTechTreeInfo(List<ConfigDataTechInfo> techInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Any count other than 9 or 12 is logged and leaves the tree unchanged.
            if (techInfoList.Count != 12 && techInfoList.Count != 9)
            {
                Debug.LogError("Tech level info count error");
                return;
            }

            // Both layouts index nodes 0 to 17, so TechItemGroup needs at least 18 node children.
            // Between them, the two cases set the active state of every one of those 18 nodes, so
            // switching layouts leaves no slot active from a previous call.
            var ctrlArray = new List<TechUpgradeTreeNodeUIController>();
            switch (techInfoList.Count)
            {
                // Nine techs go to slots 0, 4-6, 10-12, 16 and 17, and the other nine slots are
                // hidden.
                case 9:
                    ctrlArray.Add (m_techItemNodeCtrlList[0]);
                    m_techItemNodeCtrlList[1].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[2].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[3].gameObject.SetActive(false);
                    ctrlArray.Add(m_techItemNodeCtrlList[4]);
                    ctrlArray.Add(m_techItemNodeCtrlList[5]);
                    ctrlArray.Add(m_techItemNodeCtrlList[6]);
                    m_techItemNodeCtrlList[7].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[8].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[9].gameObject.SetActive(false);
                    ctrlArray.Add(m_techItemNodeCtrlList[10]);
                    ctrlArray.Add(m_techItemNodeCtrlList[11]);
                    ctrlArray.Add(m_techItemNodeCtrlList[12]);
                    m_techItemNodeCtrlList[13].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[14].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[15].gameObject.SetActive(false);
                    ctrlArray.Add(m_techItemNodeCtrlList[16]);
                    ctrlArray.Add(m_techItemNodeCtrlList[17]);
                    break;
                // Twelve techs go to slots 0-3, 6-9 and 12-15, and slots 4, 5, 10, 11, 16 and 17
                // are hidden.
                case 12:
                    ctrlArray.Add(m_techItemNodeCtrlList[0]);
                    ctrlArray.Add(m_techItemNodeCtrlList[1]);
                    ctrlArray.Add(m_techItemNodeCtrlList[2]);
                    ctrlArray.Add(m_techItemNodeCtrlList[3]);
                    m_techItemNodeCtrlList[4].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[5].gameObject.SetActive(false);
                    ctrlArray.Add(m_techItemNodeCtrlList[6]);
                    ctrlArray.Add(m_techItemNodeCtrlList[7]);
                    ctrlArray.Add(m_techItemNodeCtrlList[8]);
                    ctrlArray.Add(m_techItemNodeCtrlList[9]);
                    m_techItemNodeCtrlList[10].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[11].gameObject.SetActive(false);
                    ctrlArray.Add(m_techItemNodeCtrlList[12]);
                    ctrlArray.Add(m_techItemNodeCtrlList[13]);
                    ctrlArray.Add(m_techItemNodeCtrlList[14]);
                    ctrlArray.Add(m_techItemNodeCtrlList[15]);
                    m_techItemNodeCtrlList[16].gameObject.SetActive(false);
                    m_techItemNodeCtrlList[17].gameObject.SetActive(false);
                    break;
            }

            // Techs are placed in list order, so the i-th config goes to the i-th chosen slot, and
            // that node is reactivated before it is filled.
            for (int i = 0; i < techInfoList.Count; ++i)
            {
                ctrlArray[i].gameObject.SetActive(true);
                ctrlArray[i].SetTechInfo(techInfoList[i], resDict);
            }
        }

        public void OnTechNodeClick(UIControllerBase ctrl)
        {
            // The clicked controller is the node whose button fired; the TechId it reports is the
            // one set by its last SetTechInfo call.
            var nodeCtrl = ctrl.gameObject.GetComponent<TechUpgradeTreeNodeUIController>();
            if (nodeCtrl != null)
            {
                if (EventOnTechNodeClick != null)
                {
                    EventOnTechNodeClick(nodeCtrl.TechId);
                }
            }
        }
    }
}

/*
 * Controls the galaxy star map panel: it places one node per starfield under a group object and
 * owns a hidden oriented target select window. After the fields are bound, the window prefab is
 * instantiated, parented and its controller stored, so Clear depends on that step having run
 * first. Nodes are added one at a time with their id, name, security level, position and click
 * callback. The list can then be reset either by destroying the nodes or by only clearing them in
 * place. Show and close transitions are returned as a UI process that drives the root state
 * controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapForGalaxyUIController : UIControllerBase
    {
        /// <summary>
        /// Tracks every node added by AddNewStarfieldNodeToStarMap so the two clear paths can reach
        /// them.
        /// </summary>
        protected List<StarMapStarfieldNodeUIController> m_starfieldNodeList = new List<StarMapStarfieldNodeUIController>();

        [HideInInspector]
        public StarMapOrientedTargetSelectWndUIController m_orientedTargetSelectWndUICtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./Panel/ButtonGroup/OrientationButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_orientationButton;

        [AutoBind("./Panel/ButtonGroup/SignalSearchButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_signalSearchButton;

        [AutoBind("./Panel/ButtonGroup/MainAndBackButtonGroup/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backButton;

        [AutoBind("./Panel/ButtonGroup/MainAndBackButtonGroup/MainButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_mainButton;

        [AutoBind("./Panel/WndGroup/OrientedTargetSelectWndUIPrefabRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_orientedTargetSelectWndUIPrefabRoot;

        [AutoBind("./Panel/StarfieldNodeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starfieldNodeGroup;

        /// <summary>
        /// Clears each node, destroys its object, then empties the list, so later calls start from
        /// no nodes.
        /// </summary>
        public void ClearAllStarfieldNodeFromStarMap()
        {
            foreach (var item in m_starfieldNodeList)
            {
                item.Clear();
                GameObject.Destroy(item.gameObject);
            }
            m_starfieldNodeList.Clear();
        }

        public void AddNewStarfieldNodeToStarMap(int starfieldId, 
            string starfieldName, 
            float securityLevel,
            float posX, float posY, Action<UIControllerBase> onStarfieldNodeClick)
        {
            // The prefab comes from this controller's asset container under the key
            // "StarfieldNodeUI".
            var tmpPrefab = GetAssetInContainer<GameObject>("StarfieldNodeUI");
            GameObject tmpObj = GameObject.Instantiate(tmpPrefab);
            // Controllers are created on the new object before its node component is looked up and
            // configured.
            PrefabControllerCreater.CreateAllControllers(tmpObj);
            var tmpItemUI = tmpObj.GetComponent<StarMapStarfieldNodeUIController>();
            tmpItemUI.SetStarfieldId(starfieldId);
            tmpItemUI.SetStarfieldNodeName(starfieldName);
            tmpItemUI.SetStarfieldSecurityLevel(securityLevel);
            // The callback is wired by the button field's name on the node controller, not by a
            // direct reference.
            tmpItemUI.SetButtonClickListener("m_starfieldIconButton", onStarfieldNodeClick);

            m_starfieldNodeList.Add(tmpItemUI);

            // Passing false keeps the prefab's local transform, so the position set next is in the
            // node group's local space.
            tmpObj.transform.SetParent(m_starfieldNodeGroup.transform, false);
            tmpObj.SetActive(true);
            tmpObj.transform.localPosition = new Vector3(posX, posY, 0);
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            var tmpPrefab = GetAssetInContainer<GameObject>("OrientedTargetSelectWnd");
            GameObject tmpObj = GameObject.Instantiate(tmpPrefab);
            PrefabControllerCreater.CreateAllControllers(tmpObj);

            // The window starts hidden and is only parented under its root, so nothing is shown
            // until it is activated.
            tmpObj.SetActive(false);
            tmpObj.transform.SetParent(m_orientedTargetSelectWndUIPrefabRoot.transform, false);
            m_orientedTargetSelectWndUICtrl = tmpObj.GetComponent<StarMapOrientedTargetSelectWndUIController>();
        }

        public override void Clear()
        {
            base.Clear();
            // This reads the window controller that OnBindFiledsCompleted stored, so it assumes
            // binding has finished.
            m_orientedTargetSelectWndUICtrl.Clear();
            // Unlike ClearAllStarfieldNodeFromStarMap, nodes are only cleared here: they stay in
            // the list and are not destroyed.
            foreach (var item in m_starfieldNodeList)
            {
                item.Clear();
            }
        }

        public UIProcess CreateMainUIProcess(bool isShow, bool immediateComplete,
            bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // isShow picks the "Show" or "Close" state on the root state controller, and the
            // process runs in Parallel mode unless another mode is passed.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
              new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }
    }
}

/*
 * Runs a development selection screen with two modes, a project panel and a detail panel. The
 * current path of chosen nodes lives in the three slots of m_nodeInfos. Each click handler on the
 * controller rewrites some slots, sets pipeline mask bits and restarts the update pipeline. Those
 * bits then decide which icons CollectAllDynamicResForLoad loads and which areas UpdateView
 * redraws. Mode switches first play the Close process of the current panel, then rerun the
 * pipeline with a new TargetMode and the PanelChange bit so UpdateView plays Show. Choosing an
 * application closes the panel, pauses the task and passes the path and the chosen project to the
 * EventOnRequestOpenTransformationPanel subscriber.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DevelopmentSelectionUITask : UITaskBase
    {
        // Methods
        public DevelopmentSelectionUITask(string name) : base(typeof(DevelopmentSelectionUITask).Name)
        {
        }

        /// <summary>
        /// If the task is not running, onEnd gets true at once and nothing animates. Otherwise the
        /// Show or Close process of the current mode plays, and its result flag is forwarded to
        /// onEnd.
        /// </summary>
        public void ShowOrHideSelectionPanel(bool isShow, bool immediateComplete, Action<bool> onEnd)
        {
            if ((base.State != EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running))
            {
                if ((onEnd != null))
                {
                    onEnd(true);
                }
            }
            else
            {
                // isShow false picks "Close" and true picks "Show", and GetProcess builds the
                // process for whichever panel m_currMode names.
                base.PlayUIProcess(this.GetProcess(m_currMode, !isShow ? "Close" : "Show", immediateComplete), true, delegate(UIProcess process, bool b) {
                    if ((onEnd != null))
                    {
                        onEnd(b);
                    }
                }, false);
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the two mode names that m_currMode and TargetMode are compared against
            // throughout this class.
            base.RegisterModesDefine("ProjectPanel", new string[] { "DetailPanel" });
        }

        /// <summary>
        /// InitParams runs before the base resume so the mask bits it sets are in place when the
        /// pipeline starts. The layer is pushed only when it is not already in the stack, so a
        /// repeated resume does not push it twice.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UIIntentCustom custom = intent as UIIntentCustom;
            this.InitParams(custom);
            if ((base.MainLayer.State != SceneLayerBase.LayerState.InStack))
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Loading is needed on the first pipeline run or when any of the four area bits is
            // set. PanelChange alone loads nothing, so switching back to the project panel skips
            // loading.
            return (m_currPipeLineCtx.m_isInitPipeLine || (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnProjectArea) || (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea) || (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea) || this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea)))));
        }

        /// <summary>
        /// Builds the list of sprite paths the pipeline loads before UpdateView. The resulting
        /// cache is what the controller's Update*Area calls receive as m_dynamicResCacheDict.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList;
            resPathList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // The error icon is added only on the first pipeline run.
                resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_Item_Error.png@Icon_Item_Error");
            }
            if ((this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnProjectArea) || (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea) || this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea))))
            {
                // Expects slot 0 to hold the chosen project node. OnProjectButtonClick fills it
                // before it sets these bits.
                ConfigDataDevelopmentNodeDescInfo info = this.m_nodeInfos[0];
                if (!string.IsNullOrEmpty(info.NameIcon))
                {
                    string spriteResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", info.NameIcon);
                    resPathList.Add(spriteResPath);
                }
                if (!string.IsNullOrEmpty(info.BgIcon))
                {
                    string bgIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", info.BgIcon);
                    resPathList.Add(bgIconPath);
                }
                // Only the children of slot 0, the secondary nodes, get icons here.
                // UpdateTertiaryArea is called without the resource cache.
                using (List<int>.Enumerator enumerator = info.Children.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int key = enumerator.Current;
                        ConfigDataDevelopmentNodeDescInfo childInfo;
                        DevelopmentNodeInfos.TryGetValue(key, out childInfo);
                        if (!string.IsNullOrEmpty(childInfo.NameIcon))
                        {
                            string childIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", childInfo.NameIcon);
                            resPathList.Add(childIconPath);
                        }
                    }
                }
            }
            if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea))
            {
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
                // Slot 2's children are keys into the project table, not the node table. Each one
                // contributes its NameIcon when it has one.
                using (List<int>.Enumerator enumerator2 = this.m_nodeInfos[2].Children.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        int projectId = enumerator2.Current;
                        ConfigDataDevelopmentProjectInfo projectInfo;
                        DevelopmentQuaternaryNodeInfos.TryGetValue(projectId, out projectInfo);
                        if (!string.IsNullOrEmpty(projectInfo.NameIcon))
                        {
                            string projectIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", projectInfo.NameIcon);
                            resPathList.Add(projectIconPath);
                        }
                    }
                }
            }
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            // The base call creates the controllers, and AutomationInitUIControllers must fill the
            // field before the events below are subscribed on it.
            base.InitAllUIControllers();
            this.AutomationInitUIControllers();
            this.m_developmentSelectionUIController.EventOnProjectButtonClick += new Action<DevelopmentNodeType>(this.OnProjectButtonClick);
            this.m_developmentSelectionUIController.EventOnProjectChangeButtonClick += new Action(this.OnProjectChangeButtonClick);
            this.m_developmentSelectionUIController.EventOnDetailPanelNodeClick += new Action<ConfigDataDevelopmentNodeDescInfo>(this.OnDetailPanelNodeClick);
            this.m_developmentSelectionUIController.EventOnApplicationButtonClick += new Action<ConfigDataDevelopmentProjectInfo>(this.OnApplicationButtonClick);
        }

        private void AutomationInitUIControllers()
        {
            // Takes controller index 0, which matches the single entry in m_uiCtrlDescArray.
            if ((base.m_uiCtrlArray.Length >= 1))
            {
                this.m_developmentSelectionUIController = base.m_uiCtrlArray[0] as DevelopmentSelectionUIController;
            }
        }

        protected override void UpdateView()
        {
            // The first pipeline run hides both panels instantly and pauses the task. The UI is
            // built but stays hidden until a later resume.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                this.m_developmentSelectionUIController.m_projectPanelStateCtrl.SetToUIStateExtra("Close", true, false, null);
                this.m_developmentSelectionUIController.m_detailPanelStateCtrl.SetToUIStateExtra("Close", true, false, null);
                base.Pause();
            }
            else
            {
                List<ConfigDataDevelopmentNodeDescInfo> secondaryNodeList;
                ConfigDataDevelopmentNodeDescInfo secondaryNodeInfo;
                List<ConfigDataDevelopmentNodeDescInfo> tertiaryNodeList;
                ConfigDataDevelopmentNodeDescInfo tertiaryNodeInfo;
                LogicBlockDevelopmentClient client;
                List<ConfigDataDevelopmentProjectInfo> projectList;
                List<bool> projectCanUseList;
                ConfigDataDevelopmentProjectInfo projectInfo;
                this.SetSystemDescriptionButtonState();
                // Area content is drawn only in the detail panel. In the project panel only the
                // description button and the PanelChange Show apply.
                if ("DetailPanel" == m_currMode)
                {
                    if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnProjectArea))
                    {
                        this.m_developmentSelectionUIController.UpdateProjectArea(this.m_nodeInfos[0], base.m_dynamicResCacheDict);
                    }
                    if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea))
                    {
                        // The secondary list holds the children of slot 0 in their configured
                        // order, and slot 1 is passed as the current selection.
                        secondaryNodeList = new List<ConfigDataDevelopmentNodeDescInfo>();
                        using (List<int>.Enumerator enumerator = this.m_nodeInfos[0].Children.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                int key = enumerator.Current;
                                this.DevelopmentNodeInfos.TryGetValue(key, out secondaryNodeInfo);
                                secondaryNodeList.Add(secondaryNodeInfo);
                            }
                        }
                        this.m_developmentSelectionUIController.UpdateSecondaryArea(secondaryNodeList, this.m_nodeInfos[1], base.m_dynamicResCacheDict);
                    }
                    if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea))
                    {
                        // The tertiary list holds the children of slot 1, with slot 2 as the
                        // selection.
                        tertiaryNodeList = new List<ConfigDataDevelopmentNodeDescInfo>();
                        using (List<int>.Enumerator enumerator2 = this.m_nodeInfos[1].Children.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                int nodeId = enumerator2.Current;
                                this.DevelopmentNodeInfos.TryGetValue(nodeId, out tertiaryNodeInfo);
                                tertiaryNodeList.Add(tertiaryNodeInfo);
                            }
                        }
                        this.m_developmentSelectionUIController.UpdateTertiaryArea(tertiaryNodeList, this.m_nodeInfos[2]);
                    }
                    if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea))
                    {
                        // Asks the player's development logic block whether each project under
                        // slot 2 can be used, and discards the error code. projectList and
                        // projectCanUseList grow together, so entry i of one matches entry i of
                        // the other. For example, three child ids give two lists of three entries
                        // in the same order.
                        client = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBDevelopment() as LogicBlockDevelopmentClient;
                        projectList = new List<ConfigDataDevelopmentProjectInfo>();
                        projectCanUseList = new List<bool>();
                        using (List<int>.Enumerator enumerator3 = this.m_nodeInfos[2].Children.GetEnumerator())
                        {
                            while (enumerator3.MoveNext())
                            {
                                int key = enumerator3.Current;
                                this.DevelopmentQuaternaryNodeInfos.TryGetValue(key, out projectInfo);
                                projectList.Add(projectInfo);
                                int errCode;
                                bool item = client.ProjectIDCanUse(projectInfo.ID, out errCode);
                                projectCanUseList.Add(item);
                            }
                        }
                        this.m_developmentSelectionUIController.UpdateQuaternaryArea(projectList, projectCanUseList, base.m_dynamicResCacheDict);
                    }
                }
                // PanelChange is set on every resume by InitParams and by both mode-switch
                // handlers, so the new panel's Show plays after each of them.
                if (this.IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType.PanelChange))
                {
                    base.PlayUIProcess(this.GetProcess(m_currMode, "Show", false), true, null, false);
                }
            }
        }

        /// <summary>
        /// The DevelopmentNodeType value cast to int is used as the node key for slot 0.
        /// </summary>
        private void OnProjectButtonClick(DevelopmentNodeType newType)
        {
            if (base.IsUIInputEnable)
            {
                Debug.Log("DevelopmentSelectionUITask.OnProjectButtonClick");
                ConfigDataDevelopmentNodeDescInfo info;
                this.DevelopmentNodeInfos.TryGetValue((int) newType, out info);
                this.m_nodeInfos[0] = info;
                // Slot 1 must be filled before slot 2, because SetDefaultNodeInfo(2) reads the
                // children of slot 1.
                this.SetDefaultNodeInfo(1);
                this.SetDefaultNodeInfo(2);
                base.PlayUIProcess(this.GetProcess(m_currMode, "Close", false), true, delegate (UIProcess process, bool b) {
                    // The mode change and full redraw are requested only after the old panel's
                    // Close finishes, through m_currIntent's TargetMode and the mask bits.
                    this.m_currIntent.TargetMode = "DetailPanel";
                    this.SetDetailPanelUpdatePipeLineStateMask();
                    this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.PanelChange);
                    base.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
                }, false);
            }
        }

        private void OnProjectChangeButtonClick()
        {
            if (base.IsUIInputEnable)
            {
                Debug.Log("DevelopmentSelectionUITask.OnProjectChangeButtonClick");
                // Clearing the path first means a later entry into the detail panel starts from
                // OnProjectButtonClick's defaults.
                this.ClearNodeInfos();
                base.PlayUIProcess(this.GetProcess(m_currMode, "Close", false), true, delegate (UIProcess process, bool b) {
                    this.m_currIntent.TargetMode = "ProjectPanel";
                    // No area bits are set, so this run loads no icons and only shows the project
                    // panel.
                    this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.PanelChange);
                    base.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
                }, false);
            }
        }

        private void OnDetailPanelNodeClick(ConfigDataDevelopmentNodeDescInfo info)
        {
            if (base.IsUIInputEnable)
            {
                Debug.Log("DevelopmentSelectionUITask.OnDetailPanelNodeClick");
                // Clicks on nodes that are not activated are ignored.
                if (info.IsActivated)
                {
                    DevelopmentNodeIndex index = info.Index;
                    switch (index)
                    {
                        // A new secondary node keeps the tertiary node of the same NodeType when
                        // the new secondary has one. Otherwise slot 2 falls back to its first
                        // activated child, and all three lower areas are redrawn.
                        case DevelopmentNodeIndex.DevelopmentNodeIndex_Secondary:
                            this.m_nodeInfos[1] = info;
                            if (!this.SetNodeInfoWithViewNotChange(2))
                            {
                                this.SetDefaultNodeInfo(2);
                            }
                            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea);
                            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea);
                            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea);
                            break;

                        // A new tertiary node changes only what hangs below it, so the project
                        // area and the secondary area are left alone.
                        case DevelopmentNodeIndex.DevelopmentNodeIndex_Tertiary:
                            this.m_nodeInfos[2] = info;
                            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea);
                            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea);
                            break;

                        default:
                            // Any other node index returns before the pipeline restarts.
                            return;
                    }
                    base.StartUpdatePipeLine(null, false, false, true, null);
                }
            }
        }

        private void OnApplicationButtonClick(ConfigDataDevelopmentProjectInfo applicationInfo)
        {
            if (base.IsUIInputEnable)
            {
                Debug.Log("DevelopmentSelectionUITask.OnApplicationButtonClick");
                // The task pauses and the event fires only when the Close process reports success.
                base.PlayUIProcess(this.GetProcess(m_currMode, "Close", false), true, delegate (UIProcess process, bool b) {
                    if (b)
                    {
                        base.Pause();
                        if ((this.EventOnRequestOpenTransformationPanel != null))
                        {
                            // The receiver gets the m_nodeInfos array itself, so later changes to
                            // the slots are visible through it.
                            this.EventOnRequestOpenTransformationPanel(this.m_nodeInfos, applicationInfo);
                        }
                    }
                }, false);
            }
        }

        /// <summary>
        /// Reads the per-resume parameters from the intent and sets the matching mask bits.
        /// </summary>
        private void InitParams(UIIntentCustom intentCustom)
        {
            // A reset empties the path and forces the project panel, whatever mode the intent
            // asked for.
            if (intentCustom.GetStructParam<bool>("ParamKeyResetTask"))
            {
                this.ClearNodeInfos();
                intentCustom.TargetMode = "ProjectPanel";
                intentCustom.SetParam("ParamKeyResetTask", null);
            }
            if ("DetailPanel" == intentCustom.TargetMode)
            {
                // Entering the detail panel directly needs every area redrawn from the slots
                // already held.
                this.SetDetailPanelUpdatePipeLineStateMask();
            }
            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.PanelChange);
        }

        private void EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType state)
        {
            // The enum value is the mask index. For example, PanelChange is 4.
            m_currPipeLineCtx.AddUpdateMask((int) state);
        }

        private bool IsPipelineStateMaskNeedUpdate(DevelopmentSelectionUITask.PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int) state);
        }

        private void SetDetailPanelUpdatePipeLineStateMask()
        {
            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnProjectArea);
            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea);
            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea);
            this.EnablePipelineStateMask(DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea);
        }

        /// <summary>
        /// Returns null for any mode other than the two registered ones.
        /// </summary>
        private UIProcess GetProcess(string mode, string stateName, bool immediateComplate)
        {
            if (mode == "ProjectPanel")
            {
                return this.m_developmentSelectionUIController.CreateProjectPanelProcess(stateName, immediateComplate, true);
            }
            if (mode == "DetailPanel")
            {
                return this.m_developmentSelectionUIController.CreateDetailPanelProcess(stateName, immediateComplate, true);
            }
            return null;
        }

        /// <summary>
        /// Works only for slots 1 and 2. It searches the children of the parent slot for the first
        /// one with the same NodeType as the node now in the slot, and stores that child. It
        /// returns false when the index is out of range or nothing matches.
        /// </summary>
        private bool SetNodeInfoWithViewNotChange(int nodeIndex)
        {
            if ((nodeIndex > 0) && (nodeIndex < 3))
            {
                ConfigDataDevelopmentNodeDescInfo info = this.m_nodeInfos[nodeIndex - 1];
                using (List<int>.Enumerator enumerator = info.Children.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int key = enumerator.Current;
                        ConfigDataDevelopmentNodeDescInfo childInfo;
                        this.DevelopmentNodeInfos.TryGetValue(key, out childInfo);
                        // Reads the current slot's NodeType, so the slot must already hold a node.
                        if (this.m_nodeInfos[nodeIndex].NodeType == childInfo.NodeType)
                        {
                            this.m_nodeInfos[nodeIndex] = childInfo;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Stores the first activated child of the parent slot, in Children order. When no child is
        /// activated, the slot keeps its previous value. Indexes outside 1 and 2 do nothing.
        /// </summary>
        private void SetDefaultNodeInfo(int nodeIndex)
        {
            if ((nodeIndex > 0) && (nodeIndex < 3))
            {
                ConfigDataDevelopmentNodeDescInfo info = this.m_nodeInfos[nodeIndex - 1];
                using (List<int>.Enumerator enumerator = info.Children.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int key = enumerator.Current;
                        ConfigDataDevelopmentNodeDescInfo childInfo;
                        if (this.DevelopmentNodeInfos.TryGetValue(key, out childInfo) && childInfo.IsActivated)
                        {
                            this.m_nodeInfos[nodeIndex] = childInfo;
                            break;
                        }
                    }
                }
            }
        }

        private void ClearNodeInfos()
        {
            // Sets all three slots of the path to null.
            for (int i = 0; i < this.m_nodeInfos.Length; i++)
            {
                this.m_nodeInfos[i] = null;
            }
        }

        private void SetSystemDescriptionButtonState()
        {
            // Nothing happens without a subscriber. The project panel hides the description
            // button, and the detail panel shows it for the development selection description.
            if ((this.EventOnRequestSetSystemDescriptionButtonState != null))
            {
                if ("ProjectPanel" == m_currMode)
                {
                    this.EventOnRequestSetSystemDescriptionButtonState(false, SystemFuncDescType.SystemFuncDescType_Invalid);
                }
                else if ("DetailPanel" == m_currMode)
                {
                    this.EventOnRequestSetSystemDescriptionButtonState(true, SystemFuncDescType.SystemFuncDescType_DevelopmentSelection);
                }
            }
        }

        public void OnChipProjectButtonClick_UseGuide(Action<bool> onEnd)
        {
            // Triggers the controller's chip project button with a null argument. onEnd then gets
            // true without waiting for any panel transition.
            this.m_developmentSelectionUIController.OnChipProjectButtonClick(null);
            if ((onEnd != null))
            {
                onEnd(true);
            }
        }

        private int GetItemUITypeByGrandFaction_UserGuide()
        {
            // Always 0, so the helpers below pick the scroll item whose ItemIndex is 0.
            return 0;
        }

        public void DevelopmentTertiaryNodeUIControllerClick_UserGuide(Action<bool> onEnd)
        {
            // Only items the loop scroll rect currently holds are searched. onEnd gets true even
            // when no item matches.
            List<GameObject> itemList = this.m_developmentSelectionUIController.m_loopScrollRect.GetAllGameObjectListInContext(null);
            foreach (GameObject item in itemList)
            {
                DevelopmentApplicationNodeUIController nodeCtrl = item.GetComponent<DevelopmentApplicationNodeUIController>();
                if (nodeCtrl.ItemIndex == this.GetItemUITypeByGrandFaction_UserGuide())
                {
                    // Fires the apply button's click listeners as if the user had pressed it.
                    nodeCtrl.m_applyButton.onClick.Invoke();
                    break;
                }
            }
            if ((onEnd != null))
            {
                onEnd(true);
            }
        }

        public Camera GetLayerCamera()
        {
            // Returns the camera of the task's main layer.
            return base.MainLayer.LayerCamera;
        }

        public RectTransform GetItemRectTransByGrandFaction()
        {
            // Returns the apply button's RectTransform for item 0, or null when that item is not
            // among the current scroll items.
            List<GameObject> itemList = this.m_developmentSelectionUIController.m_loopScrollRect.GetAllGameObjectListInContext(null);
            foreach (GameObject item in itemList)
            {
                DevelopmentApplicationNodeUIController nodeCtrl = item.GetComponent<DevelopmentApplicationNodeUIController>();
                if (nodeCtrl.ItemIndex == this.GetItemUITypeByGrandFaction_UserGuide())
                {
                    return nodeCtrl.m_applyButton.transform as RectTransform;
                }
            }
            return null;
        }

        public string SelectItemByGrandFaction_UserGuide()
        {
            List<GameObject> itemList = this.m_developmentSelectionUIController.m_loopScrollRect.GetAllGameObjectListInContext(null);
            foreach (GameObject item in itemList)
            {
                DevelopmentApplicationNodeUIController nodeCtrl = item.GetComponent<DevelopmentApplicationNodeUIController>();
                if (nodeCtrl.ItemIndex == 0)
                {
                    // Returns item 0's path relative to the controller's GameObject, and
                    // string.Empty when it is not found.
                    return UserGuideUITask.GetGameObjectPath(item.gameObject, this.m_developmentSelectionUIController.gameObject, true);
                }
            }
            return string.Empty;
        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            // This runs before the pipeline context is cleared, so the bits of the finished update
            // can still be read. Any area redraw fires the development-open guide trigger.
            if (m_currPipeLineCtx.IsNeedUpdate((int) DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnProjectArea)
                || m_currPipeLineCtx.IsNeedUpdate((int) DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnSecondaryArea)
                || m_currPipeLineCtx.IsNeedUpdate((int) DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnTertiaryArea)
                || m_currPipeLineCtx.IsNeedUpdate((int) DevelopmentSelectionUITask.PipeLineStateMaskType.UpdateViewOnQuaternaryArea))
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_DevelopmentOpen, new object[0]);
            }
        }

        // Events
        public event Action<object, object> EventOnRequestOpenTransformationPanel;

        /// <summary>
        /// Raised by SetSystemDescriptionButtonState with the button's visibility and description
        /// type.
        /// </summary>
        public event Action<bool, SystemFuncDescType> EventOnRequestSetSystemDescriptionButtonState;

        // Properties
        private Dictionary<int, ConfigDataDevelopmentNodeDescInfo> DevelopmentNodeInfos
        {
            get
            {
                // Fetches the whole node table from the config loader on every access.
                return ConfigDataHelper.ConfigDataLoader.GetAllConfigDataDevelopmentNodeDescInfo();
            }
        }

        private Dictionary<int, ConfigDataDevelopmentProjectInfo> DevelopmentQuaternaryNodeInfos
        {
            get
            {
                // Fetches the whole project table from the config loader on every access. It is
                // keyed by the project ids found in the children of tertiary nodes.
                return ConfigDataHelper.ConfigDataLoader.GetAllConfigDataDevelopmentProjectInfo();
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                // Returns the fixed layer descriptor array defined below.
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                // Returns the fixed controller descriptor array defined below.
                return this.m_uiCtrlDescArray;
            }
        }

        // Nested Types
        private enum PipeLineStateMaskType
        {
            /// <summary>
            /// Each member's ordinal is used as its mask index, so the order of members fixes the
            /// bits.
            /// </summary>
            UpdateViewOnProjectArea,
            UpdateViewOnSecondaryArea,
            UpdateViewOnTertiaryArea,
            UpdateViewOnQuaternaryArea,
            /// <summary>
            /// Requests the Show process of the current mode at the end of UpdateView.
            /// </summary>
            PanelChange
        }

        // Fields
        public const string TaskName = "DevelopmentSelectionUITask";
        /// <summary>
        /// Intent parameter that InitParams checks to reset the path and force the project panel.
        /// </summary>
        public const string ParamKeyResetTask = "ParamKeyResetTask";
        private const string ModeDefineProjectPanel = "ProjectPanel";
        private const string ModeDefineDetailPanel = "DetailPanel";
        private const string PanelStateShow = "Show";
        private const string PanelStateClose = "Close";
        /// <summary>
        /// The three path slots: 0 is the project node, 1 the secondary node, and 2 the tertiary
        /// node whose children are project ids.
        /// </summary>
        private readonly ConfigDataDevelopmentNodeDescInfo[] m_nodeInfos = new ConfigDataDevelopmentNodeDescInfo[3];
        private DevelopmentSelectionUIController m_developmentSelectionUIController;
        /// <summary>
        /// One UI layer built from the prefab path given here. Its layer name is the one the
        /// controller descriptor attaches to.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = { new UITaskBase.LayerDesc { m_layerName = "DevelopmentSelectionUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Development_ABS/DevelopmentSelectionUIPrefab.prefab", m_isUILayer = true } };
        /// <summary>
        /// The controller sits at the layer root and is resolved by its type name.
        /// AutomationInitUIControllers reads it as index 0.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = { new UITaskBase.UIControllerDesc { m_attachLayerName = "DevelopmentSelectionUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentSelectionUIController"), m_ctrlName = "DevelopmentSelectionUIController" } };
    }
}

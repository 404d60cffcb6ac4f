/*
 * Drives the guild action window, with a tab of quests that can be issued and a tab of underway
 * quests grouped by solar system. The owning task calls UpdateView with the data, the mode string,
 * the tab and the current selections; UpdateView stores the data in fields and redraws the chosen
 * tab, its selection, the corner count badge and the content state. The Issue tab is a pooled,
 * recycled scroll list whose items pull their data back through OnQuestItemFill. The Underway tab
 * reuses a growing list of solar-system item controllers. Clicks from list items and from the
 * shared detail panel are forwarded outward through this controller's public events.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using MarchingBytes;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class GuildActionUIController : UIControllerBase
    {
        public event Action<int> EventOnIssueQuestItemClick;
        public event Action<ulong> EventOnUnderwayQuestItemClick;
        public event Action<int> EventOnGalaxyClick;
        public event Action<int> EventOnIssueConfirmClick;
        public event Action<CommonItemIconUIController> EventOnRewardItemClick;
        public event Action<ulong> EventOnStrikeBtnClick;
        public event Action<ulong> EventOnStarMapBtnClick;
        public event Action EventOnLossWarningClick;
        public event Action EventOnShowIssueHintCtrlClick;
        /// <summary>
        /// One item controller per shown solar system. The list only grows, in UpdateUnderway, and
        /// surplus entries are hidden rather than destroyed, so each entry is reused across
        /// refreshes.
        /// </summary>
        private List<GuildActionSolarSysItemUIController> m_solarSystemCtrls = new List<GuildActionSolarSysItemUIController>();
        /// <summary>
        /// Underway actions grouped under an int key. The keys are never read here; only the
        /// grouped lists and their order matter.
        /// </summary>
        private Dictionary<int, List<ProjectX.Common.GuildActionInfo>> m_underwayInfos;
        private List<ConfigDataGuildActionInfo> m_issueInfos;
        /// <summary>
        /// Config ID of the selected issuable quest, read by OnQuestItemFill so recycled items
        /// redraw with the right highlight.
        /// </summary>
        private int m_curIssueSelectedConfigId;
        /// <summary>
        /// Passed to each solar-system item in UpdateUnderway; SetUnderwaySelectedQuest passes its
        /// argument to the items directly instead.
        /// </summary>
        private ulong m_curUnderwaySelectedInstanceId;
        private Dictionary<string, UnityEngine.Object> m_resData;
        /// <summary>
        /// Cached by UpdateView so the pool fill callback can tell whether the Issue list is the
        /// one being shown.
        /// </summary>
        private GuildActionUITask.Tab m_curTab;
        private int m_curEnterSolarSysId;
        public GuildActionQuestDetailUIController m_questDetailCtrl;
        public GameObject m_solarSysItemTemplate;
        public GameObject m_questItemTemplate;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainState;
        [AutoBind("./Top", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TopObj;
        [AutoBind("./Top/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./Top/ButtonGroup/UnderwayButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnderwayTabBtn;
        [AutoBind("./Top/ButtonGroup/UnderwayButton/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UnderwayQuestCount;
        [AutoBind("./Top/ButtonGroup/UnderwayButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UnderwayRedState;
        [AutoBind("./Top/ButtonGroup/UnderwayButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UnderwayTabBtnState;
        [AutoBind("./Top/ButtonGroup/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController IssueTabBtnState;
        [AutoBind("./Top/ButtonGroup/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx IssueTabBtn;
        [AutoBind("./Top/ButtonGroup/IssueButton/PointGroup/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CanIssueQuestCount;
        [AutoBind("./Top/ButtonGroup/IssueButton/PointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController IssueRedState;
        [AutoBind("./ContentGroup/IssueQuestList", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool IssueEasyPool;
        [AutoBind("./ContentGroup/IssueQuestList", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect IssueScrollRect;
        [AutoBind("./ContentGroup/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemTemplateRoot;
        [AutoBind("./ContentGroup/UnderwayQuestList/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SolarSysItemRoot;
        [AutoBind("./EmptyGroup/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GoIssueButton;
        [AutoBind("./EmptyGroup/IssueButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GoIssueBtnState;
        [AutoBind("./ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_contentState;
        [AutoBind("./ContentGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemDummy;
        [AutoBind("./ContentGroup/DetailPanelRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_detailRoot;

        /// <summary>
        /// Stores the incoming data before anything is redrawn, because the selection helpers and
        /// the pool callbacks read the stored fields. In "ModeInGuildManager" mode underwayInfos
        /// must not be null, since it is enumerated without a check.
        /// </summary>
        public void UpdateView(Dictionary<int, List<ProjectX.Common.GuildActionInfo>> underwayInfos, List<ConfigDataGuildActionInfo> issueInfos, string mode, GuildActionUITask.Tab tab, int curEnterSolarSysId, int curIssueConfigId, ulong curUnderwayInstanceId, int curSelectedSolarSysId, Dictionary<string, UnityEngine.Object> resData)
        {
            // The top bar with the tab buttons and badges is shown only in star map mode.
            this.TopObj.SetActive(mode == "ModeInStarMap");
            this.m_underwayInfos = underwayInfos;
            this.m_issueInfos = issueInfos;
            this.m_resData = resData;
            this.m_curTab = tab;
            this.m_curEnterSolarSysId = curEnterSolarSysId;
            // Collects the name of the content state to apply at the end; a later branch may still
            // override it with "Empty".
            string empty = string.Empty;
            switch (tab)
            {
                case GuildActionUITask.Tab.Issue:
                    empty = "Issue";
                    this.UnderwayTabBtnState.SetToUIStateExtra("UnSelect", false, true, null);
                    this.IssueTabBtnState.SetToUIStateExtra("Select", false, true, null);
                    // The list must be refilled before the selection is applied, because
                    // SetIssueSelectedQuest only marks items that are already active in the scroll
                    // rect.
                    this.UpdateIssue(issueInfos);
                    this.SetIssueSelectedQuest(curIssueConfigId);
                    break;

                case GuildActionUITask.Tab.Underway:
                    empty = "Underway";
                    this.UnderwayTabBtnState.SetToUIStateExtra("Select", false, true, null);
                    this.IssueTabBtnState.SetToUIStateExtra("UnSelect", false, true, null);
                    this.UpdateUnderway(mode, underwayInfos);
                    // Everything is folded first, and then only the requested solar system is
                    // unfolded. The result is that exactly that one group is open, whatever was
                    // open before.
                    this.FoldAllSolarSysItem();
                    this.FoldSolarSysItem(curSelectedSolarSysId, false);
                    this.SetUnderwaySelectedQuest(curUnderwayInstanceId);
                    break;

                default:
                    break;
            }
            // The badge counts every underway action, failed ones included. For example, groups
            // holding 2 and 1 actions show "3", and a total of 0 hides the badge.
            if (("ModeInStarMap" == mode) && (underwayInfos != null))
            {
                int underwayCount = 0;
                foreach (KeyValuePair<int, List<ProjectX.Common.GuildActionInfo>> pair in underwayInfos)
                {
                    underwayCount += pair.Value.Count;
                }
                this.UnderwayRedState.gameObject.SetActive(underwayCount > 0);
                this.UnderwayQuestCount.text = underwayCount.ToString();
            }
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if ("ModeInGuildManager" == mode)
            {
                // Starts as true, so an empty dictionary or groups with empty lists also count as
                // all failed and lead to the empty view.
                bool isAllFailed = true;
                foreach (KeyValuePair<int, List<ProjectX.Common.GuildActionInfo>> solarSystemActions in underwayInfos)
                {
                    foreach (ProjectX.Common.GuildActionInfo info in solarSystemActions.Value)
                    {
                        if (!GuildActionUITask.IsActionFailed(info))
                        {
                            isAllFailed = false;
                            // This break only leaves the inner loop; the check after the inner
                            // loop stops the outer one as soon as one action that has not failed
                            // is found.
                            break;
                        }
                    }
                    if (!isAllFailed)
                    {
                        break;
                    }
                }
                if (isAllFailed)
                {
                    empty = "Empty";
                    LogicBlockCharacterBase lBCharacter = playerContext.GetLBCharacter();
                    // The go-issue button is grayed when no character object is available or when
                    // the character is in space.
                    bool isGrayed = (lBCharacter == null) || lBCharacter.IsInSpace();
                    string postfix = !isGrayed ? "Normal" : "Gray";
                    this.GoIssueBtnState.SetToUIStateExtra(postfix, false, true, null);
                }
            }
            // Applied last, so the "Empty" override from guild manager mode wins over the tab name
            // chosen above.
            this.m_contentState.SetToUIStateExtra(empty, false, true, null);
        }

        /// <summary>
        /// Passes the request straight to the shared detail panel, which is created in
        /// OnBindFiledsCompleted.
        /// </summary>
        public void ShowIssueHintCtrl()
        {
            this.m_questDetailCtrl.ShowIssueHint();
        }

        private void FoldAllSolarSysItem()
        {
            for (int i = 0; i < this.m_solarSystemCtrls.Count; i++)
            {
                this.m_solarSystemCtrls[i].Fold(true);
            }
        }

        /// <summary>
        /// Toggles every controller whose galaxy ID matches, hidden ones included. An ID with no
        /// match does nothing.
        /// </summary>
        public void ChangeSolarSysItemState(int solarSysId)
        {
            int index = 0;
            while (index < this.m_solarSystemCtrls.Count)
            {
                if (solarSysId == this.m_solarSystemCtrls[index].GetGalaxyId())
                {
                    this.m_solarSystemCtrls[index].ChangeFoldState();
                }
                index++;
            }
        }

        /// <summary>
        /// Like ChangeSolarSysItemState, but sets an explicit fold state instead of toggling.
        /// </summary>
        public void FoldSolarSysItem(int solarSysId, bool fold)
        {
            int index = 0;
            while (index < this.m_solarSystemCtrls.Count)
            {
                if (solarSysId == this.m_solarSystemCtrls[index].GetGalaxyId())
                {
                    this.m_solarSystemCtrls[index].Fold(fold);
                }
                index++;
            }
        }

        /// <summary>
        /// Requires UpdateView to have stored m_issueInfos first. If no entry has the ID, the
        /// detail panel keeps its previous content. If several entries share the ID, each one
        /// updates the panel in turn and the last one wins.
        /// </summary>
        public void SetIssueSelectedQuest(int configId)
        {
            if (this.m_issueInfos == null)
            {
                Debug.LogError("m_issueInfos is null");
            }
            else
            {
                this.m_curIssueSelectedConfigId = configId;
                foreach (ConfigDataGuildActionInfo info in this.m_issueInfos)
                {
                    if (info.ID == configId)
                    {
                        this.m_questDetailCtrl.UpdateView(info, this.m_curEnterSolarSysId, this.m_resData);
                    }
                }
                // Only the items currently realised by the scroll rect are updated here. Items
                // that scroll in later pick up the highlight in OnQuestItemFill by comparing
                // against m_curIssueSelectedConfigId.
                List<GameObject> activeGameObjectListInContext = this.IssueScrollRect.GetActiveGameObjectListInContext(null);
                using (List<GameObject>.Enumerator enumerator2 = activeGameObjectListInContext.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        GuildActionQuestItemUIController questItemCtrl = enumerator2.Current.GetComponent<GuildActionQuestItemUIController>();
                        questItemCtrl.SetIssueSelected(questItemCtrl.GetConfigId() == this.m_curIssueSelectedConfigId);
                    }
                }
            }
        }

        /// <summary>
        /// The lookup returns null when no underway action has this ID, and that null is passed to
        /// the detail panel unchanged. Every solar-system item receives the ID so each one can mark
        /// or clear its own matching quest.
        /// </summary>
        public void SetUnderwaySelectedQuest(ulong instanceId)
        {
            ProjectX.Common.GuildActionInfo actionInfoByInstanceId = this.GetActionInfoByInstanceId(instanceId);
            foreach (GuildActionSolarSysItemUIController controller in this.m_solarSystemCtrls)
            {
                controller.SetSelected(instanceId);
            }
            this.m_questDetailCtrl.UpdateView(actionInfoByInstanceId, this.m_resData);
        }

        /// <summary>
        /// Builds the show or close transition by playing the "Show" or "Close" state on the root
        /// state controller. The immediate flag is passed through so the caller can skip the
        /// animation.
        /// </summary>
        public UIProcess GetProcess(UIProcess.ProcessExecMode mode, bool show, bool immedite)
        {
            string stateName = show ? "Show" : "Close";
            UIPlayingEffectInfo info = new UIPlayingEffectInfo(this.m_mainState, stateName, immedite, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[] { info });
        }

        /// <summary>
        /// Runs once after the AutoBind fields are bound. It creates the two item templates and the
        /// detail panel from assets in the container, and it must finish before any UpdateView call
        /// because those calls use these objects.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            UnityEngine.Object assetInContainer = base.GetAssetInContainer("GuildActionQuestItemPrefab");
            this.m_questItemTemplate = UnityEngine.Object.Instantiate(assetInContainer) as GameObject;
            PrefabControllerCreater.CreateAllControllers(this.m_questItemTemplate);
            this.m_questItemTemplate.transform.SetParent(this.ItemTemplateRoot, false);
            this.m_questItemTemplate.transform.localPosition = Vector3.zero;
            this.m_questItemTemplate.transform.localScale = Vector3.one;
            PoolInfo poolInfoByName = this.IssueEasyPool.GetPoolInfoByName("GuildActionQuestItemPrefab");
            // The pooled prefab is replaced with the instantiated template, whose controllers were
            // created just above, before the pools are built.
            poolInfoByName.prefab = this.m_questItemTemplate;
            // Subscribing before CreatePools matters: the pool raises this event for each object
            // it creates, and OnPoolObjectCreated wires up the fill and click callbacks there.
            this.IssueEasyPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnPoolObjectCreated);
            this.IssueEasyPool.CreatePools();
            UnityEngine.Object solarSysItemAsset = base.GetAssetInContainer("GuildActionSolarSysItemPrefab");
            this.m_solarSysItemTemplate = UnityEngine.Object.Instantiate(solarSysItemAsset) as GameObject;
            PrefabControllerCreater.CreateAllControllers(this.m_solarSysItemTemplate);
            // The templates are parked under ItemTemplateRoot. UpdateUnderway clones the
            // solar-system template from there and moves each clone under SolarSysItemRoot.
            this.m_solarSysItemTemplate.transform.SetParent(this.ItemTemplateRoot, false);
            this.m_solarSysItemTemplate.transform.localPosition = Vector3.zero;
            this.m_solarSysItemTemplate.transform.localScale = Vector3.one;
            GameObject original = base.GetAssetInContainer<GameObject>("GuildActionDetailPanelPrefab");
            GameObject detailPanelObj = UnityEngine.Object.Instantiate<GameObject>(original);
            PrefabControllerCreater.CreateAllControllers(detailPanelObj);
            this.m_questDetailCtrl = detailPanelObj.GetComponent<GuildActionQuestDetailUIController>();
            // The detail panel's events are routed through private handlers that re-raise this
            // controller's own public events, so listeners only subscribe here.
            this.m_questDetailCtrl.EventOnConfirmIssueBtnClick += new Action<int>(this.OnConfirmIssueBtnClick);
            this.m_questDetailCtrl.EventOnStrikeBtnClick += new Action<ulong>(this.OnStrikeBtnClick);
            this.m_questDetailCtrl.EventOnRewardItemClick += new Action<CommonItemIconUIController>(this.OnRewardItemClick);
            this.m_questDetailCtrl.EventOnStarMapBtnClick += new Action<ulong>(this.OnStarMapBtnClick);
            this.m_questDetailCtrl.EventOnLossWarningClick += new Action(this.OnLossWarningClick);
            this.m_questDetailCtrl.EventShowIssueHintCtrlClick += new Action(this.OnShowIssueHintCtrlClick);
            detailPanelObj.transform.SetParent(this.m_detailRoot, false);
            detailPanelObj.transform.localPosition = Vector3.zero;
            detailPanelObj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Hides the Issue badge and tries to keep the scroll position across a refresh. If the
        /// first visible item's index still fits the new list, refilling starts there; otherwise it
        /// starts at 0. For example, with a first visible index of 6, a list of 10 keeps 6, while a
        /// list shrunk to 4 restarts at 0.
        /// </summary>
        private void UpdateIssue(List<ConfigDataGuildActionInfo> issueInfos)
        {
            this.IssueRedState.gameObject.SetActive(false);
            this.IssueScrollRect.totalCount = issueInfos.Count;
            int startIndex = 0;
            GameObject firstItem = this.IssueScrollRect.GetFirstGameObjectInViewRect();
            if (firstItem != null)
            {
                GuildActionQuestItemUIController itemCtrl = firstItem.GetComponent<GuildActionQuestItemUIController>();
                int itemIndex = itemCtrl.GetItemIndex();
                startIndex = (issueInfos.Count > itemIndex) ? itemIndex : 0;
            }
            this.IssueScrollRect.RefillCells(startIndex);
        }

        /// <summary>
        /// Grows the controller list to the number of groups, but never shrinks it. New controllers
        /// start folded and forward galaxy and quest clicks.
        /// </summary>
        private void UpdateUnderway(string mode, Dictionary<int, List<ProjectX.Common.GuildActionInfo>> infos)
        {
            int addCount = infos.Count - this.m_solarSystemCtrls.Count;
            for (int i = 0; i < addCount; i++)
            {
                GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(this.m_solarSysItemTemplate);
                itemObj.transform.SetParent(this.SolarSysItemRoot.transform, false);
                GuildActionSolarSysItemUIController itemCtrl = itemObj.GetComponent<GuildActionSolarSysItemUIController>();
                itemCtrl.Init();
                itemCtrl.EventOnGalaxyClick += new Action<int>(this.OnGalaxyClick);
                itemCtrl.EventOnQuestItemClick += new Action<ulong>(this.OnUnderwayQuestItemClick);
                this.m_solarSystemCtrls.Add(itemCtrl);
                itemCtrl.Fold(true);
            }
            // Counts only the controllers actually filled, so shown groups are packed at the front
            // of the list with no gaps.
            int index = 0;
            foreach (KeyValuePair<int, List<ProjectX.Common.GuildActionInfo>> pair in infos)
            {
                // In guild manager mode a group whose actions have all failed is skipped, and an
                // empty group counts as all failed here too. For example, with three groups where
                // the second has only failed actions, controllers 0 and 1 show groups one and
                // three, and controller 2 is hidden.
                if (mode == "ModeInGuildManager")
                {
                    bool allFailed = true;
                    foreach (ProjectX.Common.GuildActionInfo info in pair.Value)
                    {
                        if (!GuildActionUITask.IsActionFailed(info))
                        {
                            allFailed = false;
                        }
                    }
                    if (allFailed)
                    {
                        continue;
                    }
                }
                UnityUtil.SetGameObjectActive(this.m_solarSystemCtrls[index].gameObject, true);
                this.m_solarSystemCtrls[index++].UpdateView(pair.Value, this.m_curUnderwaySelectedInstanceId, mode, this.m_resData);
            }
            // Hides every controller past the last one filled, including those left over from an
            // earlier, larger refresh.
            for (int j = index; j < this.m_solarSystemCtrls.Count; j++)
            {
                UnityUtil.SetGameObjectActive(this.m_solarSystemCtrls[j].gameObject, false);
            }
        }

        /// <summary>
        /// Called by the pool once per newly created list item, not on each reuse, so each item's
        /// callbacks are registered only once.
        /// </summary>
        private void OnPoolObjectCreated(string poolName, GameObject obj)
        {
            GuildActionQuestItemUIController targetCtrl = obj.gameObject.GetComponent<GuildActionQuestItemUIController>();
            targetCtrl.Init();
            targetCtrl.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnQuestItemFill));
            targetCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnIssueQuestItemClick));
        }

        /// <summary>
        /// Called whenever the scroll rect needs an item's content. It does nothing while the
        /// Underway tab is current, and it checks the item's index against m_issueInfos, because
        /// the index comes from the scroll rect and the list may have changed in between.
        /// </summary>
        private void OnQuestItemFill(UIControllerBase ctrl)
        {
            if (this.m_curTab == GuildActionUITask.Tab.Issue)
            {
                GuildActionQuestItemUIController questItemCtrl = ctrl.gameObject.GetComponent<GuildActionQuestItemUIController>();
                if (questItemCtrl != null)
                {
                    int itemIndex = questItemCtrl.GetItemIndex();
                    if (((this.m_issueInfos != null) && (this.m_issueInfos.Count > itemIndex)) && (itemIndex >= 0))
                    {
                        ConfigDataGuildActionInfo info = this.m_issueInfos[itemIndex];
                        questItemCtrl.UpdateView(info, this.m_curIssueSelectedConfigId == info.ID, this.m_curEnterSolarSysId, this.m_resData);
                    }
                    else
                    {
                        Debug.LogWarning("m_issueInfos != null && m_issueInfos.Count > index && index >= 0 is false");
                    }
                }
            }
        }

        /// <summary>
        /// Reports the config ID of the clicked item. The selection itself only changes when the
        /// listener calls SetIssueSelectedQuest, directly or through UpdateView.
        /// </summary>
        private void OnIssueQuestItemClick(UIControllerBase ctrl)
        {
            GuildActionQuestItemUIController questItemCtrl = ctrl.gameObject.GetComponent<GuildActionQuestItemUIController>();
            if (this.EventOnIssueQuestItemClick != null)
            {
                this.EventOnIssueQuestItemClick(questItemCtrl.GetConfigId());
            }
        }

        /// <summary>
        /// This forwarder and the ones below it only re-raise an event when it has a listener. Each
        /// passes its argument through unchanged.
        /// </summary>
        private void OnConfirmIssueBtnClick(int configId)
        {
            if (this.EventOnIssueConfirmClick != null)
            {
                this.EventOnIssueConfirmClick(configId);
            }
        }

        /// <summary>
        /// Raised by a solar-system item and forwarded with that item's solar system ID.
        /// </summary>
        private void OnGalaxyClick(int solarSystemId)
        {
            if (this.EventOnGalaxyClick != null)
            {
                this.EventOnGalaxyClick(solarSystemId);
            }
        }

        /// <summary>
        /// Raised by a quest inside a solar-system item and forwarded with that quest's instance
        /// ID.
        /// </summary>
        private void OnUnderwayQuestItemClick(ulong instanceId)
        {
            if (this.EventOnUnderwayQuestItemClick != null)
            {
                this.EventOnUnderwayQuestItemClick(instanceId);
            }
        }

        private void OnStrikeBtnClick(ulong instanceId)
        {
            if (this.EventOnStrikeBtnClick != null)
            {
                this.EventOnStrikeBtnClick(instanceId);
            }
        }

        private void OnRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (this.EventOnRewardItemClick != null)
            {
                this.EventOnRewardItemClick(ctrl);
            }
        }

        private void OnStarMapBtnClick(ulong instanceId)
        {
            if (this.EventOnStarMapBtnClick != null)
            {
                this.EventOnStarMapBtnClick(instanceId);
            }
        }

        private void OnLossWarningClick()
        {
            if (this.EventOnLossWarningClick != null)
            {
                this.EventOnLossWarningClick();
            }
        }

        private void OnShowIssueHintCtrlClick()
        {
            if (this.EventOnShowIssueHintCtrlClick != null)
            {
                this.EventOnShowIssueHintCtrlClick();
            }
        }

        /// <summary>
        /// A linear search through every group in m_underwayInfos that returns the first action
        /// with this instance ID, or null if none has it. It throws if UpdateView has not stored a
        /// dictionary yet.
        /// </summary>
        private ProjectX.Common.GuildActionInfo GetActionInfoByInstanceId(ulong instanceId)
        {
            foreach (List<ProjectX.Common.GuildActionInfo> actionList in this.m_underwayInfos.Values)
            {
                foreach (ProjectX.Common.GuildActionInfo info in actionList)
                {
                    if (instanceId == info.m_instanceId)
                    {
                        return info;
                    }
                }
            }
            return null;
        }
    }
}

/*
 * Feeds a chosen development project with material items and starts it. On a reset,
 * UpdateDataCache takes the project from the intent and ClearAllSlots rebuilds the slot table.
 * Slot clicks and auto fill then place store items through FillSlot, which checks stock against
 * every slot with GetUsedCount. UpdateView and RefreshView push the texts and the slot table to
 * the controller, and the launch button sends CollectCostItems to the server after a local check.
 * m_itemDisplayInfoList is the shared state: it holds one array per cost line of m_projectInfo, in
 * the same order, so every line index also indexes DevelopmentCostItemFilterList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The transformation panel of the development feature, a child of DevelopmentManagerUITask.
    /// It shows the project chosen on the selection panel, lets the player put material items in
    /// the slots of each cost line (one by one or all at once), and starts the project. Everything
    /// that touches the other panels goes through the Request events, which the manager handles.
    /// </summary>
    public class DevelopmentTransformationUITask : UITaskBase
    {
        /// <summary>
        /// One material slot: its look (empty, filled, locked), whether it is the chosen slot, the
        /// item it shows and the store item it stands for.
        /// </summary>
        public class ItemDisplayInfo
        {
            /// <summary>
            /// Slots that ClearAllSlots places past the line's CostNum are set to the lock state
            /// here and are never filled.
            /// </summary>
            public string m_itemDisplayState = DevelopmentTransformationUIController.ItemStateEmpty;
            /// <summary>
            /// Only the last clicked slot is set to show; OnItemClick closes all the others first.
            /// </summary>
            public string m_itemChooseState = DevelopmentTransformationUIController.ChooseStateClose;
            /// <summary>
            /// Built from the store item's type, config id and bind flag only, for display; it
            /// carries no count.
            /// </summary>
            public FakeLBStoreItem m_itemInfo;
            /// <summary>
            /// The store entry this slot uses one unit of. Non-null is what every count in this
            /// class treats as a filled slot.
            /// </summary>
            public ItemInfo m_sourceItem;
        }

        public DevelopmentTransformationUITask(string name)
            : base(name)
        {
            // One UI layer, loaded from the prefab path below.
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc()
                {
                    m_layerName = "DevelopmentTransformationUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Development_ABS/DevelopmentTransformationUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };
            // One controller at the layer root; InitAllUIControllers reads it as element 0 of
            // m_uiCtrlArray.
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc()
                {
                    m_attachLayerName = "DevelopmentTransformationUILayer",
                    m_attachPath = @"./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentTransformationUIController"),
                    m_ctrlName = "DevelopmentTransformationUIController",
                }
            };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Only the normal mode is used by this task.
            RegisterModesDefine(ModeDefineNormal);
        }

        /// <summary>
        /// When the task is not running, onEnd is called with true right away and nothing plays.
        /// </summary>
        public void ShowOrHideTransformationPanel(bool isShow, bool immediateComplete, Action<bool> onEnd)
        {
            // Without a running task or a controller there is nothing to animate, so the caller's
            // continuation still runs as if the process had completed.
            if (State != Task.TaskState.Running || m_mainCtrl == null)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            // The controller builds the show or hide process, and the callback hands its result to
            // onEnd.
            PlayUIProcess(m_mainCtrl.CreatePanelProcess(isShow, immediateComplete), true, (process, ret) =>
            {
                if (onEnd != null)
                {
                    onEnd(ret);
                }
            }, false);
        }

        /// <summary>
        /// The preview lists the ranks the project can give.
        /// </summary>
        public void OpenPreviewHintPanel()
        {
            // Both the controller and a chosen project are needed, since the text comes from the
            // project's result ranges.
            if (m_mainCtrl == null || m_projectInfo == null)
            {
                return;
            }
            // One line per result range, rank name then sub rank name; for example, two ranges
            // give "rank sub" on a newline-separated pair of lines.
            StringBuilder sb = new StringBuilder();
            foreach (ResultRange range in m_projectInfo.ResultRange)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append(StringFormatUtil.GetRankNameByType(range.Rank)).Append(' ').Append(StringFormatUtil.GetSubRankNameByType(range.SubRank));
            }
            m_mainCtrl.ShowPreviewHintPanel(true, sb.ToString());
        }

        /// <summary>
        /// The result lists the items the last started project gave.
        /// </summary>
        public void OpenResultHintPanel()
        {
            if (m_mainCtrl == null)
            {
                return;
            }
            // An empty result list still opens the panel, with an empty text.
            StringBuilder sb = new StringBuilder();
            foreach (ItemInfo item in m_lastResultItemList)
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                string nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(item.m_type, item.m_configId);
                // Each line reads as the localized item name, then " x", then the count; the count
                // here is the change value stored by the launch callback.
                sb.Append(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey)).Append(" x").Append(item.m_count);
            }
            m_mainCtrl.ShowResultHintPanel(true, sb.ToString());
        }

        /// <summary>
        /// Fills every empty slot with the first items of the store that pass the line's filter
        /// and are not used by another slot yet.
        /// </summary>
        public void OnBasePanelAutoFillButtonClick(UIControllerBase ctrl)
        {
            if (m_projectInfo == null)
            {
                return;
            }
            // Lines and slots are walked in order, so earlier slots get the earlier candidates.
            // For example, with three slots and one fitting item of count 2, slots 0 and 1 take it
            // and slot 2 takes the next candidate.
            for (int line = 0; line < m_itemDisplayInfoList.Count; line++)
            {
                ItemDisplayInfo[] infos = m_itemDisplayInfoList[line];
                int costNum = m_projectInfo.DevelopmentCostItemFilterList[line].CostNum;
                // The slot bound keeps locked slots (index at or past CostNum) out of the fill.
                for (int slot = 0; slot < costNum && slot < infos.Length; slot++)
                {
                    if (infos[slot].m_sourceItem == null)
                    {
                        // A false result, meaning no fitting item is left, just leaves the slot
                        // empty here; there is no tip as OnItemClick gives.
                        FillSlot(line, slot);
                    }
                }
            }
            // The view is redrawn directly rather than through a pipeline run.
            RefreshView();
        }

        /// <summary>
        /// Starts the project with the slotted materials and the item costs of the project, once
        /// the development block accepts them. On success the slots are emptied, the manager is told
        /// and the background plays the transformation.
        /// </summary>
        public void OnBasePanelLaunchButtonClick(UIControllerBase ctrl)
        {
            if (m_projectInfo == null)
            {
                return;
            }
            // The slot materials and the project's item costs go into one list, both for the local
            // check and for the request.
            List<ItemInfo> costItems = CollectCostItems();
            int errCode;
            if (!PlayerCtx.GetLBDevelopment().CheckForDevelopmentProjectStart(m_projectInfo.ID, costItems, out errCode))
            {
                // A failed local check only shows a tip, and nothing is sent.
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);
                return;
            }
            int projectId = m_projectInfo.ID;
            DevelopmentProjectStartReqNetTask netTask = new DevelopmentProjectStartReqNetTask(projectId, costItems);
            // Runs when the request stops; it checks the network state first and then the server
            // result.
            netTask.EventOnStop += (Task task) =>
            {
                DevelopmentProjectStartReqNetTask startTask = task as DevelopmentProjectStartReqNetTask;
                // A network error returns without any tip from this handler.
                if (startTask.IsNetworkError)
                {
                    return;
                }
                if (startTask.m_result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(startTask.m_result);
                    return;
                }
                // The last result is replaced only on success, so OpenResultHintPanel keeps
                // showing the previous result after a failed launch.
                m_lastResultItemList.Clear();
                if (startTask.m_additionItems != null)
                {
                    foreach (StoreItemUpdateInfo updateInfo in startTask.m_additionItems)
                    {
                        if (updateInfo.m_item != null && updateInfo.m_item.m_itemInfo != null)
                        {
                            // Each added item is copied, with its count set to the change value
                            // the server sent.
                            m_lastResultItemList.Add(new ItemInfo(updateInfo.m_item.m_itemInfo) { m_count = updateInfo.m_changeValue });
                        }
                    }
                }
                // The used materials are gone, so the slot table is rebuilt empty for the same
                // project.
                ClearAllSlots();
                if (EventOnNotifyTransformationSuccess != null)
                {
                    EventOnNotifyTransformationSuccess();
                }
                // The background is given only the first result item; if there is none, it gets
                // null.
                FakeLBStoreItem resultItem = m_lastResultItemList.Count > 0 ? new FakeLBStoreItem(m_lastResultItemList[0]) : null;
                // The pipeline run redraws the emptied slots and the reset launch button.
                StartUpdatePipeLine();
                // The panels step aside while the background plays the transformation, and come
                // back with the result once it ends.
                if (EventOnRequestShowOrHideAllPanels != null)
                {
                    EventOnRequestShowOrHideAllPanels(false, false, null);
                }
                if (EventOnRequestBgTaskChange != null)
                {
                    // The callback ignores the background's result and always brings the panels
                    // back, then opens the result hint.
                    EventOnRequestBgTaskChange(DevelopmentBgUITask.BackGroundStateType.Transforamtion, GetProjectIconPath(), resultItem, (ret) =>
                    {
                        if (EventOnRequestShowOrHideAllPanels != null)
                        {
                            EventOnRequestShowOrHideAllPanels(true, false, OpenResultHintPanel);
                        }
                    });
                }
            };
            // The request is only sent here, after the stop handler is in place.
            netTask.Start(null, null);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer is pushed again only when it is not in the scene stack, so resuming never
            // stacks it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Every pipeline run goes through UpdateDataCache, which only acts when the reset flag
            // is set.
            return true;
        }

        /// <summary>
        /// A reset (a project newly chosen on the selection panel) takes the project from the
        /// intent and empties every slot; other runs keep the slots as they are.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }
            // The reset flag is cleared on the intent right after it is read, so later runs with
            // the same intent keep the player's slots.
            if (intent.GetStructParam<bool>(ParamKeyResetTask))
            {
                intent.SetParam(ParamKeyResetTask, null);
                m_projectInfo = intent.GetClassParam<ConfigDataDevelopmentProjectInfo>(ParamKeySetProjectInfo);
                ConfigDataDevelopmentNodeDescInfo[] nodeInfos = intent.GetClassParam<ConfigDataDevelopmentNodeDescInfo[]>(ParamKeySetNodeInfos);
                m_projectNodeInfo = null;
                if (nodeInfos != null)
                {
                    // Walks from the end and stops at the first non-null entry, so the last
                    // non-null node is taken. For example, [a, b, null] gives b, and an all-null
                    // array gives null, which UpdateView shows as an empty name.
                    for (int i = nodeInfos.Length - 1; i >= 0 && m_projectNodeInfo == null; i--)
                    {
                        m_projectNodeInfo = nodeInfos[i];
                    }
                }
                // Runs after m_projectInfo is set, so the new slot table matches the new project's
                // lines.
                ClearAllSlots();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // This guard lets CollectAllDynamicResForLoad read m_projectInfo without a null check.
            return m_projectInfo != null;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            // The common item icon resources come first, then the rank images of each line, then
            // the icons of the slotted items, so the list follows the slots at the time of the
            // pipeline run.
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
            foreach (DevelopmentCostItemList line in m_projectInfo.DevelopmentCostItemFilterList)
            {
                AddRes(resList, ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(line.SubRank));
                AddRes(resList, ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(line.Rank));
            }
            foreach (ItemDisplayInfo[] infos in m_itemDisplayInfoList)
            {
                foreach (ItemDisplayInfo info in infos)
                {
                    if (info.m_sourceItem != null)
                    {
                        AddRes(resList, ClientStoreItemBaseHelper.GetItemIconResFullPath(info.m_sourceItem.m_type, info.m_sourceItem.m_configId));
                    }
                }
            }
            return resList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                // The only controller described in the constructor, at index 0.
                m_mainCtrl = m_uiCtrlArray[0] as DevelopmentTransformationUIController;
                if (m_mainCtrl != null)
                {
                    // Listeners are bound by the controller's button field names.
                    m_mainCtrl.SetButtonClickListener("m_backButton", OnBackButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_autoFillButton", OnBasePanelAutoFillButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_launchButton", OnBasePanelLaunchButtonClick);
                    m_mainCtrl.EventOnItemClick += OnItemClick;
                }
            }
        }

        protected override void UpdateView()
        {
            if (m_projectInfo == null || m_mainCtrl == null)
            {
                return;
            }
            // Without a node info the title is empty, but the description and costs are still
            // shown.
            string name = m_projectNodeInfo != null ? GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(m_projectNodeInfo.NameStrKey) : string.Empty;
            string desc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(m_projectInfo.DescStrKey);
            m_mainCtrl.UpdateProjectInfo(name, desc, GetCurrencyCostString());
            RefreshView();
            // A resumed panel was hidden when it was left (its Back, or the manager's).
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.CreatePanelProcess(true, false), true, null, false);
            }
        }

        private void RefreshView()
        {
            List<string> descList = new List<string>();
            for (int line = 0; line < m_itemDisplayInfoList.Count; line++)
            {
                DevelopmentCostItemList lineInfo = m_projectInfo.DevelopmentCostItemFilterList[line];
                // Shows filled over needed per line; for example, one filled slot of a line with
                // CostNum 3 reads "1/3".
                descList.Add(string.Format("{0}/{1}", GetFilledCount(line), lineInfo.CostNum));
            }
            m_mainCtrl.UpdateItemLines(descList, m_projectInfo.DevelopmentCostItemFilterList, m_itemDisplayInfoList, m_dynamicResCacheDict);
            // The launch button is enabled only when every line has all its needed slots filled.
            m_mainCtrl.SetLaunchButtonState(IsAllSlotFilled());
        }

        private void OnItemClick(UIControllerBase ctrl)
        {
            // Clicks are dropped while input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            DevelopmentSingleItemUIController itemCtrl = ctrl as DevelopmentSingleItemUIController;
            if (itemCtrl == null)
            {
                return;
            }
            // The item index packs the line in x and the slot in y.
            int line = itemCtrl.ItemIndex.x;
            int slot = itemCtrl.ItemIndex.y;
            // Clicks past the line count or on slots at or past CostNum, which are the locked
            // ones, do nothing.
            if (line >= m_itemDisplayInfoList.Count || slot >= m_projectInfo.DevelopmentCostItemFilterList[line].CostNum)
            {
                return;
            }
            // A filled slot is emptied; an empty one takes the next fitting item.
            ItemDisplayInfo info = m_itemDisplayInfoList[line][slot];
            if (info.m_sourceItem != null)
            {
                SetSlotEmpty(info);
            }
            else if (!FillSlot(line, slot))
            {
                // An empty slot with no fitting item left shows a tip, but it is still marked as
                // chosen below.
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.YouNotHaveTheItem);
            }
            // Exactly one slot ends up chosen: every slot is closed, then the clicked one is
            // shown.
            foreach (ItemDisplayInfo[] infos in m_itemDisplayInfoList)
            {
                foreach (ItemDisplayInfo other in infos)
                {
                    other.m_itemChooseState = DevelopmentTransformationUIController.ChooseStateClose;
                }
            }
            info.m_itemChooseState = DevelopmentTransformationUIController.ChooseStateShow;
            // A full pipeline run redraws the view; unlike auto fill, it also collects the new
            // slot icons for loading.
            StartUpdatePipeLine();
        }

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // The panel is hidden first; the task is paused and the manager is asked to go back
            // only after the hide ends.
            ShowOrHideTransformationPanel(false, false, (ret) =>
            {
                Pause();
                if (EventOnRequestReturnToPreviousPanel != null)
                {
                    EventOnRequestReturnToPreviousPanel();
                }
            });
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // The manager does the closing; this task passes false and no callback.
            if (EventOnRequestCloseAllPanels != null)
            {
                EventOnRequestCloseAllPanels(false, null);
            }
        }

        /// <summary>
        /// Puts one unit of the first store item that passes the line's filter and still has units
        /// not used by other slots. False when none is left.
        /// </summary>
        private bool FillSlot(int line, int slot)
        {
            // The line index is valid for both lists because the slot table is built from this
            // filter list in the same order.
            DevelopmentCostItemList lineInfo = m_projectInfo.DevelopmentCostItemFilterList[line];
            List<ItemInfo> candidates;
            int errCode;
            // The error code is not read; only the candidate list is used.
            PlayerCtx.GetLBDevelopment().GetItemByFilter(m_projectInfo.MaterialFilterID, lineInfo.Rank, lineInfo.SubRank, out candidates, out errCode);
            foreach (ItemInfo candidate in candidates)
            {
                // Stock is shared across all lines: an item of count 3 already in three slots
                // anywhere is skipped, and the next candidate is tried.
                if (GetUsedCount(candidate) < candidate.m_count)
                {
                    ItemDisplayInfo info = m_itemDisplayInfoList[line][slot];
                    info.m_sourceItem = candidate;
                    info.m_itemInfo = new FakeLBStoreItem(candidate.m_type, candidate.m_configId, candidate.m_isBind);
                    info.m_itemDisplayState = DevelopmentTransformationUIController.ItemStateFilled;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each filled slot uses one unit, so this is the number of slots in any line holding the
        /// same item.
        /// </summary>
        private int GetUsedCount(ItemInfo item)
        {
            int count = 0;
            foreach (ItemDisplayInfo[] infos in m_itemDisplayInfoList)
            {
                foreach (ItemDisplayInfo info in infos)
                {
                    // Items are matched by type, config id and bind flag, as in IsSameItem.
                    if (info.m_sourceItem != null && IsSameItem(info.m_sourceItem, item))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// The slotted materials line by line (the same item in one line merged into one entry),
        /// then one entry a project cost paid in items, as CheckForDevelopmentProjectStart wants.
        /// </summary>
        private List<ItemInfo> CollectCostItems()
        {
            List<ItemInfo> costItems = new List<ItemInfo>();
            foreach (ItemDisplayInfo[] infos in m_itemDisplayInfoList)
            {
                List<ItemInfo> lineItems = new List<ItemInfo>();
                foreach (ItemDisplayInfo info in infos)
                {
                    if (info.m_sourceItem == null)
                    {
                        continue;
                    }
                    ItemInfo entry = lineItems.Find(e => IsSameItem(e, info.m_sourceItem));
                    if (entry == null)
                    {
                        entry = new ItemInfo();
                        entry.m_type = info.m_sourceItem.m_type;
                        entry.m_configId = info.m_sourceItem.m_configId;
                        entry.m_isBind = info.m_sourceItem.m_isBind;
                        entry.m_count = 0;
                        lineItems.Add(entry);
                    }
                    entry.m_count++;
                }
                costItems.AddRange(lineItems);
            }
            foreach (CostInfo cost in m_projectInfo.DevelopmentCostList)
            {
                // Only costs of the item type become entries; P1 is read as the item type, P2 as
                // the config id and P3 as the count, and the bind flag is left at its default.
                if (cost.CostType == CostType.CostType_Item)
                {
                    ItemInfo entry = new ItemInfo();
                    entry.m_type = (StoreItemType)cost.P1;
                    entry.m_configId = cost.P2;
                    entry.m_count = cost.P3;
                    costItems.Add(entry);
                }
            }
            return costItems;
        }

        private string GetCurrencyCostString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (CostInfo cost in m_projectInfo.DevelopmentCostList)
            {
                // Currency costs are read as P1 for the currency type and P2 for the amount, with
                // two spaces between entries.
                if (cost.CostType == CostType.CostType_Currency)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("  ");
                    }
                    sb.Append(StringFormatUtil.GetCurrencyTypeName((CurrencyType)cost.P1)).Append(' ').Append(cost.P2);
                }
            }
            return sb.ToString();
        }

        private string GetProjectIconPath()
        {
            // Without a project or icon name, the background gets an empty path.
            if (m_projectInfo == null || string.IsNullOrEmpty(m_projectInfo.NameIcon))
            {
                return string.Empty;
            }
            return CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", m_projectInfo.NameIcon);
        }

        /// <summary>
        /// Builds the slot infos anew from the project: CostNum empty slots a line, the rest of
        /// the line's slots locked.
        /// </summary>
        private void ClearAllSlots()
        {
            m_itemDisplayInfoList.Clear();
            if (m_projectInfo == null)
            {
                return;
            }
            // Before the controller exists, the slot count is 0, so each line gets exactly CostNum
            // slots and none are locked.
            int slotCount = m_mainCtrl != null ? m_mainCtrl.SlotCountInLine : 0;
            foreach (DevelopmentCostItemList line in m_projectInfo.DevelopmentCostItemFilterList)
            {
                // The array is at least as long as the controller's slots in a line. For example,
                // SlotCountInLine 5 and CostNum 3 give 5 slots with indices 3 and 4 locked, while
                // CostNum 6 gives 6 slots and no lock.
                ItemDisplayInfo[] infos = new ItemDisplayInfo[Math.Max(slotCount, line.CostNum)];
                for (int i = 0; i < infos.Length; i++)
                {
                    infos[i] = new ItemDisplayInfo();
                    if (i >= line.CostNum)
                    {
                        infos[i].m_itemDisplayState = DevelopmentTransformationUIController.ItemStateLock;
                    }
                }
                m_itemDisplayInfoList.Add(infos);
            }
        }

        private static void SetSlotEmpty(ItemDisplayInfo info)
        {
            // The chosen state is left as it is; OnItemClick sets it after emptying.
            info.m_sourceItem = null;
            info.m_itemInfo = null;
            info.m_itemDisplayState = DevelopmentTransformationUIController.ItemStateEmpty;
        }

        private int GetFilledCount(int line)
        {
            int count = 0;
            // Locked slots count here too, but they never get a source item, so they never add to
            // the count.
            foreach (ItemDisplayInfo info in m_itemDisplayInfoList[line])
            {
                if (info.m_sourceItem != null)
                {
                    count++;
                }
            }
            return count;
        }

        private bool IsAllSlotFilled()
        {
            // With no lines this returns true; a line passes once its filled count reaches
            // CostNum.
            for (int line = 0; line < m_itemDisplayInfoList.Count; line++)
            {
                if (GetFilledCount(line) < m_projectInfo.DevelopmentCostItemFilterList[line].CostNum)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsSameItem(ItemInfo a, ItemInfo b)
        {
            // The same item with a different bind flag is a different item for stock counting and
            // for cost merging.
            return a.m_type == b.m_type && a.m_configId == b.m_configId && a.m_isBind == b.m_isBind;
        }

        private static void AddRes(List<string> resList, string path)
        {
            // Empty paths are skipped and duplicates are kept out, since several lines can share a
            // rank image.
            if (!string.IsNullOrEmpty(path) && !resList.Contains(path))
            {
                resList.Add(path);
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Cast on each read; the development block comes from this player context.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// The requests below are raised for the manager to handle; each is checked for a handler
        /// before it is raised.
        /// </summary>
        public event Action<bool, Action> EventOnRequestCloseAllPanels;
        public event Action<bool, bool, Action> EventOnRequestShowOrHideAllPanels;
        public event Action EventOnRequestReturnToPreviousPanel;
        public event Action<Action<UIIntent>> EventOnRequestGetIntent;
        public event Action<Action<IUIBackgroundManager>> EventOnRequestGetUIBackgroundManager;
        /// <summary>
        /// Arguments: the background state, the project icon path, the first result item and a
        /// callback for when the background ends.
        /// </summary>
        public event Action<DevelopmentBgUITask.BackGroundStateType, string, FakeLBStoreItem, Action<bool>> EventOnRequestBgTaskChange;
        public event Action EventOnNotifyTransformationSuccess;

        public const string TaskName = "DevelopmentTransformationUITask";
        /// <summary>
        /// A bool intent parameter; when true, UpdateDataCache takes the project and node infos
        /// from the next two keys and then clears it.
        /// </summary>
        public const string ParamKeyResetTask = "ParamKeyResetTask";
        public const string ParamKeySetNodeInfos = "ParamKeySetNodeInfos";
        public const string ParamKeySetProjectInfo = "ParamKeySetProjectInfo";
        private const string ModeDefineNormal = "Normal";

        private DevelopmentTransformationUIController m_mainCtrl;
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        private ConfigDataDevelopmentProjectInfo m_projectInfo;
        private ConfigDataDevelopmentNodeDescInfo m_projectNodeInfo;
        /// <summary>
        /// One array per cost line of m_projectInfo; it is rebuilt only by ClearAllSlots.
        /// </summary>
        private readonly List<ItemDisplayInfo[]> m_itemDisplayInfoList = new List<ItemDisplayInfo[]>();
        /// <summary>
        /// Filled only by a successful launch and read by OpenResultHintPanel.
        /// </summary>
        private readonly List<ItemInfo> m_lastResultItemList = new List<ItemInfo>();
    }
}

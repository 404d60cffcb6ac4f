/*
 * Shows the player's kill records in two tabs: kills the player won ("Kill") and records where
 * someone else won ("BeKilled"). Each run of the base update pipeline may rebuild the cached lists
 * from the kill-record logic block, collect ship icon paths for the visible tab, and then push the
 * lists to the single controller. Numeric update masks steer each run; their values match
 * PipeLineMaskType. Network notifications are subscribed while the task is active and dropped on
 * pause or stop, and the current tab is saved into the intent on pause so a resume can reselect
 * it.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Protocol;
    using System.Collections.Generic;
    using UnityEngine;

    public class CharacterKillRecordUITask : UITaskBase
    {
        /// <summary>
        /// Time of the logic block data that the cached lists were last built from; starting at
        /// DateTime.MinValue makes any later logic-block time trigger the first rebuild.
        /// </summary>
        public DateTime m_taskLastKillRecordUpdateTime;
        /// <summary>
        /// Tooltip task opened from a ship icon; a non-null value lets a second click on the same
        /// ship be recognised.
        /// </summary>
        public ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Records whose winner is the local player, newest first after UpdateDataCache.
        /// </summary>
        protected List<KillRecordInfo> m_killSuccessList;
        /// <summary>
        /// Every other record, in the same newest-first order.
        /// </summary>
        protected List<KillRecordInfo> m_beKilledList;

        protected LogicBlockKillRecordClient m_lbKillRecord;
        protected ProjectXPlayerContext m_playerCtx;
        protected CharacterKillRecordUIController m_mainCtrl;

        /// <summary>
        /// Mode names double as tab keys; the switch statements below compare against the same
        /// literal strings, so renaming one requires renaming both.
        /// </summary>
        public const string KillMode = "Kill";
        public const string BeKillMode = "BeKilled";

        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;
        public const string TaskName = "CharacterKillRecordUITask";

        public CharacterKillRecordUITask(string name)
            : base(name)
        {
            this.m_taskLastKillRecordUpdateTime = DateTime.MinValue;
            this.m_killSuccessList = new List<KillRecordInfo>();
            this.m_beKilledList = new List<KillRecordInfo>();
            this.m_lbKillRecord = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBKillRecord() as LogicBlockKillRecordClient;
            this.m_playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The controller descriptor below attaches to this layer by name, so the two names
            // must stay equal.
            this.m_layerDescArray = new LayerDesc[] { new LayerDesc { m_layerName = "CharacterKillRecordLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterKillReportUIPrefab.prefab", m_isUILayer = true } };
            this.m_uiCtrlDescArray = new UIControllerDesc[] { new UIControllerDesc { m_attachLayerName = "CharacterKillRecordLayer", m_attachPath = "CharacterKillReportUIPrefab", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterKillRecordUIController"), m_ctrlName = "CharacterKillRecordUIController" } };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers the two tab modes with the base task so base.m_currMode can hold either.
            base.RegisterModesDefine(KillMode, new string[] { BeKillMode });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            // With no mode yet set, the task opens on the kills tab.
            if (base.m_currMode == null)
            {
                base.m_currMode = "Kill";
            }
            base.m_currPipeLineCtx = base.GetPipeLineCtx();
            // Mask 2 (StartOrResume) makes UpdateView play the open animation; mask 1
            // (UpdatePipeLineing) makes the toggle and notification handlers ignore input while
            // this run is pending.
            base.m_currPipeLineCtx.AddUpdateMask(2);
            base.m_currPipeLineCtx.AddUpdateMask(1);
            // Opening the screen counts as reading the kill records, so their red point is
            // cleared.
            if (CharacterRedPointHelpher.ShowKillRecordRedPoint())
            {
                CharacterRedPointHelpher.SetKillRecordUnReadState(false);
            }
            UIIntent intent2 = intent;
            Action<bool> onPipelineEnd2 = onPipelineEnd;
            return base.StartUpdatePipeLine(intent2, false, false, true, onPipelineEnd2);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);
            // PushLayer skips the push when the layer is already in the stack, so repeated resumes
            // do not stack it twice.
            this.PushLayer();
            // Subscriptions removed in OnPause are added back here, keeping one handler per pause
            // and resume pair.
            this.RegisterNetWorkEvent();
            // TargetMode is the tab saved by OnPause; with none saved, the kills tab is selected
            // instead.
            if (!string.IsNullOrEmpty(intent.TargetMode))
            {
                this.SetToggleSelectedState(intent.TargetMode);
            }
            else
            {
                base.m_currMode = "Kill";
                this.SetToggleSelectedState(base.m_currMode);
            }
            base.m_currPipeLineCtx.AddUpdateMask(2);
            base.m_currPipeLineCtx.AddUpdateMask(1);
            if (CharacterRedPointHelpher.ShowKillRecordRedPoint())
            {
                CharacterRedPointHelpher.SetKillRecordUnReadState(false);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            this.UnRegisterNetWorkEvent();
            // Saves the visible tab into the intent so OnResume can reselect it.
            base.m_currIntent.TargetMode = base.m_currMode;
            base.OnPause();
        }

        protected override void OnStop()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            this.UnRegisterNetWorkEvent();
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Wiring only happens when the base created exactly as many controllers as described,
            // which is one; otherwise m_mainCtrl stays unset.
            if ((base.m_uiCtrlArray != null) && (base.m_uiCtrlArray.Length == this.m_uiCtrlDescArray.Length))
            {
                this.m_mainCtrl = base.m_uiCtrlArray[0] as CharacterKillRecordUIController;
                this.SetToggleSelectedState(base.m_currMode);
                this.m_mainCtrl.EventOnOnBGButtonClick += new Action(this.OnBGButtonClick);
                this.m_mainCtrl.EventOnCloseButtonClick += new Action(this.OnCloseButtonClick);
                this.m_mainCtrl.EventOnBackButtonClick += new Action(this.OnBackButtonClick);
                this.m_mainCtrl.EventOnKillToggleSelected += new Action(this.OnKillToggleSelected);
                this.m_mainCtrl.EventOnLoseToggleSelected += new Action(this.OnLoseToggleSelected);
                this.m_mainCtrl.EventOnItemSendLinkButtonClick += new Action<KillRecordInfo>(this.OnItemSendLinkButtonClick);
                this.m_mainCtrl.EventOnItemDetailButtonClick += new Action<KillRecordInfo>(this.OnItemDetailButtonClick);
                this.m_mainCtrl.EventOnItemIconButtonClick += new Action<KillRecordInfo>(this.OnItemIconButtonClick);
                this.RegisterNetWorkEvent();
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            UITaskPipeLineCtx pipeLineCtx = base.GetPipeLineCtx();
            // Rebuilds when the logic block holds newer data than this cache, or when mask 4
            // (CompensationUpdate) was set by a compensation notification, which forces a rebuild
            // even without a newer time.
            if ((this.m_taskLastKillRecordUpdateTime < this.m_lbKillRecord.GetLastUpdateKillRecordTime()) || pipeLineCtx.IsNeedUpdate(4))
            {
                // Storing the block's time means the next pipeline run skips the rebuild unless
                // data changes again.
                this.m_taskLastKillRecordUpdateTime = this.m_lbKillRecord.GetLastUpdateKillRecordTime();
                return true;
            }
            return false;
        }

        protected override void UpdateDataCache()
        {
            this.m_killSuccessList.Clear();
            this.m_beKilledList.Clear();
            List<KillRecordInfo> killRecordList = this.m_lbKillRecord.GetKillRecordList();
            
            // Each record goes to exactly one list: a match between the winner's game user id and
            // the local player's id puts it in the kills list, and every other record goes to the
            // be-killed list.
            foreach (KillRecordInfo info in killRecordList)
            {
                if (info.m_winnerInfo.m_playerGameUserId == this.m_playerCtx.m_gameUserId)
                {
                    this.m_killSuccessList.Add(info);
                }
                else
                {
                    this.m_beKilledList.Add(info);
                }
            }
            // An empty be-killed list leaves nothing unread, so its red point is turned off.
            if (this.m_beKilledList.Count == 0)
            {
                CharacterRedPointHelpher.SetBeKilledRecordUnReadState(false);
            }
            if (this.m_killSuccessList.Count != 0)
            {
                // Sorts by m_time descending; for times 5, 9 and 7 the list becomes 9, 7, 5. Equal
                // times compare as 0.
                this.m_killSuccessList.Sort((lhs, rhs) =>
                {
                    if (lhs.m_time == rhs.m_time)
                    {
                        return 0;
                    }
                    return (lhs.m_time > rhs.m_time) ? -1 : 1;
                });
            }
            if (this.m_beKilledList.Count != 0)
            {
                this.m_beKilledList.Sort((lhs, rhs) =>
                {
                    if (lhs.m_time == rhs.m_time)
                    {
                        return 0;
                    }
                    return (lhs.m_time > rhs.m_time) ? -1 : 1;
                });
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects one ship icon path per record of the visible tab plus the common item icon
        /// resources; records whose path lookup returns null or empty are left out.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            switch (base.m_currMode)
            {
                case "Kill":
                    foreach (KillRecordInfo info in this.m_killSuccessList)
                    {
                        // Both tabs load the icon of the losing side's ship.
                        int shipId = info.m_losserInfo.m_shipId;
                        string itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, shipId);
                        if (!string.IsNullOrEmpty(itemIconResFullPath))
                        {
                            resPathList.Add(itemIconResFullPath);
                        }
                    }
                    break;
                case "BeKilled":
                    foreach (KillRecordInfo info in this.m_beKilledList)
                    {
                        int shipId = info.m_losserInfo.m_shipId;
                        string itemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship, shipId);
                        if (!string.IsNullOrEmpty(itemIconResFullPath))
                        {
                            resPathList.Add(itemIconResFullPath);
                        }
                    }
                    break;
            }
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            return resPathList;
        }

        protected override void UpdateView()
        {
            // Mask 3 (ToggleSwitch) is set only by the tab handlers, telling the controller that
            // this refresh follows a tab change.
            bool toggleSwitch = base.m_currPipeLineCtx.IsNeedUpdate(3);
            // Red points are refreshed on every view update, whichever tab is visible.
            this.m_mainCtrl.UpdateRedPoint(CharacterRedPointHelpher.ShowKillRecordRedPoint(), CharacterRedPointHelpher.ShowBeKilledRecordRedPoint());
            switch (base.m_currMode)
            {
                case "Kill":
                    this.m_mainCtrl.UpdateKillRecordListInfo("Kill", this.m_killSuccessList, base.m_dynamicResCacheDict, toggleSwitch);
                    break;
                case "BeKilled":
                    this.m_mainCtrl.UpdateKillRecordListInfo("BeKilled", this.m_beKilledList, base.m_dynamicResCacheDict, toggleSwitch);
                    break;
            }
            // The open animation plays only on runs started with mask 2, that is from OnStart or
            // OnResume, and not on tab switches or notification refreshes.
            if (base.m_currPipeLineCtx.IsNeedUpdate(2))
            {
                base.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel), true, null, false);
            }
        }

        protected void OnBGButtonClick()
        {
            Debug.Log("CharacterKillRecordUITask::OnBGButtonClick");
            if (base.IsUIInputEnable)
            {
            }
        }

        protected void OnBackButtonClick()
        {
            Debug.Log("CharacterKillRecordUITask::OnBackButtonClick");
            if (base.IsUIInputEnable)
            {
                // The window's closing process plays first; only its completion callback pauses
                // this task and returns to the previous task's intent, and only when the current
                // intent is a UIIntentReturnable.
                base.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
                {
                    base.Pause();
                    UIIntentReturnable currentIntent = base.m_currIntent as UIIntentReturnable;
                    if (currentIntent != null)
                    {
                        ZendaNex.Runtime.UI.UIManager.Instance.ReturnUITask(currentIntent.PrevTaskIntent, null);
                    }
                }, false);
            }
        }

        protected void OnCloseButtonClick()
        {
            Debug.Log("CharacterKillRecordUITask::OnCloseButtonClick");
            if (base.IsUIInputEnable)
            {
                // After the closing process, control goes to the basic UI task instead of the
                // previous one.
                base.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
                {
                    CommonUITaskHelper.ReturnToBasicUITask(null);
                }, false);
            }
        }

        protected void OnKillToggleSelected()
        {
            Debug.Log("CharacterKillRecordUITask::OnKillToggleSelected");
            // Ignored while mask 1 shows a pipeline run still pending, which prevents overlapping
            // runs from fast toggling.
            if (base.IsUIInputEnable && !base.m_currPipeLineCtx.IsNeedUpdate(1))
            {
                base.m_currMode = "Kill";
                // Masks 3 and 1 tell UpdateView that the tab changed and block further toggles
                // until this run is done.
                base.m_currPipeLineCtx.AddUpdateMask(3);
                base.m_currPipeLineCtx.AddUpdateMask(1);
                base.StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        protected void OnLoseToggleSelected()
        {
            Debug.Log("CharacterKillRecordUITask::OnLoseToggleSelected");
            // Viewing the be-killed tab marks its records as read and refreshes both red points
            // before the input check, so the red point clears even when the tab switch itself is
            // skipped.
            CharacterRedPointHelpher.SetBeKilledRecordUnReadState(false);
            this.m_mainCtrl.UpdateRedPoint(CharacterRedPointHelpher.ShowKillRecordRedPoint(), CharacterRedPointHelpher.ShowBeKilledRecordRedPoint());
            if (base.IsUIInputEnable && !base.m_currPipeLineCtx.IsNeedUpdate(1))
            {
                base.m_currMode = "BeKilled";
                base.m_currPipeLineCtx.AddUpdateMask(3);
                base.m_currPipeLineCtx.AddUpdateMask(1);
                base.StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        protected void OnItemDetailButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordUITask::OnItemDetailButtonClick");
            if (base.IsUIInputEnable)
            {
                // Pausing first unsubscribes network events and saves the tab; the detail task
                // receives the current intent, through which it can come back.
                base.Pause();
                CharacterKillRecordDetailInfoUITask task = CharacterKillRecordDetailInfoUITask.StartCharacterKillRecordDetailInfoUITask(base.m_currIntent, recordInfo, true);
                if (task == null)
                {
                    Debug.LogError("Start ItemDetailInfoInSpaceUITask fail");
                }
            }
        }

        /// <summary>
        /// A second click on the same item closes the tooltip. The check uses the same ship that
        /// the tooltip shows for the current tab.
        /// </summary>
        protected void OnItemIconButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordUITask::OnItemIconButtonClick");
            if (base.IsUIInputEnable)
            {
                if ((this.m_itemSimpleInfoUITask != null) && this.m_itemSimpleInfoUITask.IsTheSameItem(StoreItemType.StoreItemType_Ship, (base.m_currMode == "Kill") ? recordInfo.m_losserInfo.m_shipId : recordInfo.m_winnerInfo.m_shipId))
                {
                    this.CloseItemSimpleInfoPanel();
                }
                else
                {
                    ItemInfo info = new ItemInfo();
                    // The ship shown is the opponent's: the loser's on the kills tab, the winner's
                    // on the be-killed tab.
                    switch (base.m_currMode)
                    {
                        case "Kill":
                            info.m_configId = recordInfo.m_losserInfo.m_shipId;
                            info.m_type = StoreItemType.StoreItemType_Ship;
                            break;
                        case "BeKilled":
                            info.m_configId = recordInfo.m_winnerInfo.m_shipId;
                            info.m_type = StoreItemType.StoreItemType_Ship;
                            break;
                    }
                    // The tooltip is placed at the controller's SimpleInfoDummy position rather
                    // than at the clicked item.
                    this.ShowItemSimpleInfoPanel(info, this.m_mainCtrl.SimpleInfoDummy.transform.position);
                }
            }
        }

        protected void OnItemSendLinkButtonClick(KillRecordInfo recordInfo)
        {
            Debug.Log("CharacterKillRecordUITask::OnItemSendLinkButtonClick");
            if (base.IsUIInputEnable)
            {
                // Pausing before starting the chat link task leaves this screen's intent and tab
                // ready for a later resume.
                base.Pause();
                ChatLinkSendUITask.SendKillRecordChatLink(recordInfo, base.m_currIntent);
            }
        }

        protected void PushLayer()
        {
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
        }

        protected void RegisterNetWorkEvent()
        {
            // Both handlers are added on controller setup and on each resume, and removed in
            // UnRegisterNetWorkEvent, which OnPause and OnStop call.
            this.m_playerCtx.EventOnKillRecordInfoNtf += new Action<KillRecordInfo>(this.OnKillRecordInfoNtf);
            this.m_playerCtx.EventOnKillRecordCompensationUpdateNtf += new Action<KillRecordCompensationUpdateNtf>(this.OnKillRecordCompensationUpdateNtf);
        }

        protected void UnRegisterNetWorkEvent()
        {
            if (this.m_playerCtx != null)
            {
                this.m_playerCtx.EventOnKillRecordInfoNtf -= new Action<KillRecordInfo>(this.OnKillRecordInfoNtf);
                this.m_playerCtx.EventOnKillRecordCompensationUpdateNtf -= new Action<KillRecordCompensationUpdateNtf>(this.OnKillRecordCompensationUpdateNtf);
            }
        }

        protected void SetToggleSelectedState(string mode)
        {
            // Any mode other than the two names leaves both toggles unchanged.
            switch (mode)
            {
                case "Kill":
                    this.m_mainCtrl.KillToggle.isOn = true;
                    this.m_mainCtrl.BeKilledToggle.isOn = false;
                    break;
                case "BeKilled":
                    this.m_mainCtrl.KillToggle.isOn = false;
                    this.m_mainCtrl.BeKilledToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// A new record refreshes the screen only when it belongs to the visible tab and mask 1 is
        /// clear.
        /// </summary>
        protected void OnKillRecordInfoNtf(KillRecordInfo recordInfo)
        {
            // A record belongs to the kills tab when the local player is its winner, using the
            // same test as UpdateDataCache.
            string recordMode = (recordInfo.m_winnerInfo.m_playerGameUserId == this.m_playerCtx.m_gameUserId) ? "Kill" : "BeKilled";
            if ((base.m_currMode == recordMode) && !base.m_currPipeLineCtx.IsNeedUpdate(1))
            {
                // No mask is added here, so whether the lists are rebuilt depends on
                // IsNeedUpdateDataCache seeing a newer logic-block time.
                base.StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos)
        {
            if (itemInfo != null)
            {
                // Wraps the bare config id and item type in a store item so the shared item
                // helpers can inspect it.
                FakeLBStoreItem fakeLBStoreItem = new FakeLBStoreItem(itemInfo);
                string ctrlMode = "OnlyDetail";
                // Items without detail info get the "NoButton" layout instead of "OnlyDetail".
                if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeLBStoreItem))
                {
                    ctrlMode = "NoButton";
                }
                // The returned task is kept so the next icon click can compare against it; a null
                // result leaves the field null.
                this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeLBStoreItem, base.m_currIntent, true, pos, ctrlMode, ItemSimpleInfoUITask.PositionType.UseInput, false, null, null, true, true, true);
                if (this.m_itemSimpleInfoUITask != null)
                {
                    // Any handlers already registered on the tooltip task are dropped before this
                    // task's own handler is added.
                    this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                    this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += new Action<string>(this.OnItemSimpleInfoUITaskEnterAnotherUITask);
                }
            }
        }

        private void CloseItemSimpleInfoPanel()
        {
            if (this.m_itemSimpleInfoUITask != null)
            {
                // Clearing the stored reference means a later click on any ship opens a new
                // tooltip rather than matching this one.
                this.m_itemSimpleInfoUITask = null;
            }
        }

        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // When the tooltip leads into another task, this screen pauses, saving its tab and
            // dropping network events.
            base.Pause();
        }

        private void OnKillRecordCompensationUpdateNtf(KillRecordCompensationUpdateNtf ntf)
        {
            UITaskPipeLineCtx pipeLineCtx = base.GetPipeLineCtx();
            // Mask 4 forces IsNeedUpdateDataCache to rebuild the lists even if the logic block's
            // update time has not moved.
            pipeLineCtx.AddUpdateMask(4);
            base.StartUpdatePipeLine(base.CurrentIntent, false, false, true, null);
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Names for the integer masks passed to AddUpdateMask and IsNeedUpdate throughout this
        /// task.
        /// </summary>
        public enum PipeLineMaskType
        {
            UpdatePipeLineing = 1,
            StartOrResume = 2,
            ToggleSwitch = 3,
            CompensationUpdate = 4
        }
    }
}

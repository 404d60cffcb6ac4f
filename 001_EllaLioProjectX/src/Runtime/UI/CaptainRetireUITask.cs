/*
 * Runs the screen where the player retires a hired captain and may try to keep one of its addition
 * feats by spending reserve feat book items, which raises the chance the feat is kept.
 * StartCaptainRetireUITask passes the captain instance id through an intent. UpdateDataCache
 * resolves the captain and counts the book items in the store, dynamic icons are loaded, and
 * InitAllUIControllers wires the controller's buttons to the handlers. Feat clicks and the add and
 * remove buttons change m_remainFeatId and m_selEmptyFeatBookCount and recompute the keep rate.
 * Confirm either opens a confirmation panel through a pipeline mask or sends
 * HiredCaptainRetireReqNetTask, whose result opens a report task or shows an error.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainRetireUITask : UITaskBase 
    {
        /// <summary>
        /// Intent key for the captain instance id. GetCacheDataFromUIIntent unboxes the value with
        /// a cast to ulong, so the value stored under this key must be a boxed ulong.
        /// </summary>
        public const string ParamKey_CaptainInstanceId = "CaptainInstanceId";
        private CaptainRetireUIController m_mainCtrl;
        private LBStaticHiredCaptain m_selCaptain;
        /// <summary>
        /// Id of the addition feat chosen to be kept, sent with the retire request. Only
        /// OnCaptainFeatItemClick sets it, and OnPause resets it to 0.
        /// </summary>
        private int m_remainFeatId;
        /// <summary>
        /// Number of reserve feat books chosen. The add handlers cap it at
        /// m_emptyFeatBookCountInItemStore and the remove handlers stop it at 0.
        /// </summary>
        private int m_selEmptyFeatBookCount;
        /// <summary>
        /// Last book count pushed to the view. UpdateFeatBookCountAndRemainProbability compares
        /// against it to tell an added book from other recalculations.
        /// </summary>
        private int m_shownEmptyFeatBookCount;
        /// <summary>
        /// Store count of the reserve feat book item, reread on every UpdateDataCache.
        /// </summary>
        private int m_emptyFeatBookCountInItemStore;
        /// <summary>
        /// Keep rate last shown. It is compared with the next rate to stop adding books past the
        /// maximum.
        /// </summary>
        private double m_remainRate;
        /// <summary>
        /// Layer and controller descriptors handed to the base through LayerDescArray and
        /// UICtrlDescArray. The controller's layer name must match the layer descriptor's name.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = { new UITaskBase.LayerDesc("CaptainRetireUILayer") };
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = { new UITaskBase.UIControllerDesc("CaptainRetireUILayer", "CaptainRetireUIController")
            { m_prefabResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainRetireUIPrefab.prefab" } };

        /// <summary>
        /// Raised with a stand-alone item built from config when the reserve feat book icon is
        /// clicked, so a subscriber can show its info panel at the given position.
        /// </summary>
        public event EllaLio.ProjectX.Common.Action<ILBStoreItemClient, Vector3, string, ItemSimpleInfoUITask.PositionType, bool> EventOnShowItemSimpleInfo;

        /// <summary>
        /// Raised by CloseItemSimpleInfoPanel before most input handling, so an open info panel
        /// does not stay over the screen.
        /// </summary>
        public event Action EventOnCloseItemSimpleInfo;

        public event Action OnCloseUI;

        public event Action OnCaptainRetired;
        
        /// <summary>
        /// The name argument is not used; the base always gets the type name, which is also the
        /// task name placed in the intent by StartCaptainRetireUITask.
        /// </summary>
        public CaptainRetireUITask(string name)
            : base(typeof (CaptainRetireUITask).Name)
        {
        }

        public static CaptainRetireUITask StartCaptainRetireUITask(
        ulong captainInsId,
        Action onCloseAction,
        Action onRetireCompleteAction)
        {
            UIIntentCustom intent = new UIIntentCustom("CaptainRetireUITask", null);
            // The id is boxed as a ulong so the later (ulong) unboxing in GetCacheDataFromUIIntent
            // succeeds.
            intent.SetParam(ParamKey_CaptainInstanceId, (object) captainInsId);
            CaptainRetireUITask captainRetireUiTask = UIManager.Instance.StartUITask(intent, false, false, null, null) as CaptainRetireUITask;
            if (captainRetireUiTask == null)
                Debug.LogError("Fail to start CaptainTrainingUITask!");
            // Removing each delegate before adding it keeps it subscribed once when the same task
            // instance is started again with the same callbacks.
            captainRetireUiTask.OnCloseUI -= onCloseAction;
            captainRetireUiTask.OnCloseUI += onCloseAction;
            captainRetireUiTask.OnCaptainRetired -= onRetireCompleteAction;
            captainRetireUiTask.OnCaptainRetired += onRetireCompleteAction;
            return captainRetireUiTask;
        }

        /// <summary>
        /// Raises the task's layer in the scene. This does nothing until the main layer exists.
        /// </summary>
        public void BringToTop()
        {
            if (this.MainLayer == null)
                return;
            EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.BringLayerToTop(this.MainLayer as EllaLio.ZendaNex.Runtime.Scene.UISceneLayer);
        }

        /// <summary>
        /// Clearing the selection means a later resume starts with no chosen feat and zero books.
        /// m_selCaptain is resolved again from the intent in UpdateDataCache.
        /// </summary>
        protected override void OnPause()
        {
            this.m_remainFeatId = 0;
            this.m_selEmptyFeatBookCount = 0;
            this.m_shownEmptyFeatBookCount = 0;
            this.CloseItemSimpleInfoPanel();
            this.m_selCaptain = null;
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A paused task's layer may be out of the layer stack, so it is pushed back before the
            // base resume runs the update pipeline.
            if (this.MainLayer.State != EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
                EllaLio.ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(this.MainLayer);

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Unhooks every listener and event handler that InitAllUIControllers registered on the
            // controller.
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.SetButtonClickListener("CloseButton", null);
                this.m_mainCtrl.SetButtonClickListener("BGButton", null);
                this.m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
                this.m_mainCtrl.SetButtonClickListener("RetireConfirmButton", null);
                this.m_mainCtrl.SetButtonClickListener("RetireCancelButton", null);
                this.m_mainCtrl.SetButtonClickListener("FeatBookAddButton", null);
                this.m_mainCtrl.SetButtonLongPressingListener("FeatBookAddButton", null);
                this.m_mainCtrl.SetButtonClickListener("FeatBookRemoveButton", null);
                this.m_mainCtrl.SetButtonLongPressingListener("FeatBookRemoveButton", null);
                this.m_mainCtrl.EventOnCaptainFeatItemClick -= new Action<int>(this.OnCaptainFeatItemClick);
                this.m_mainCtrl.EventOnCaptainFeatBookClick -= new Action<UIControllerBase>(this.OnEmptyFeatBookButtonClick);
            }
            // Drops the caller's callbacks so a stopped task no longer invokes or holds them.
            this.OnCaptainRetired = null;
            this.OnCloseUI = null;
            this.CloseItemSimpleInfoPanel();
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes every pipeline, including resumes and the refreshes started by
            // the handlers, reread the intent and the store count.
            return true;
        }

        protected override void UpdateDataCache()
        {
            this.GetCacheDataFromUIIntent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // A configurable constant gives the item id of the reserve feat book. The same lookup
            // is repeated wherever that item is needed.
            int id = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            this.m_emptyFeatBookCountInItemStore = playerContext.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, id);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // CollectAllDynamicResForLoad dereferences m_selCaptain, so resources load only once
            // the captain has been resolved from the intent.
            return this.m_selCaptain != null;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Collects icon paths without duplicates: the reserve book icon with the common item
            // icon resources, the captain's profession icon, and one icon per initial and per
            // addition feat.
            List<string> stringList = new List<string>();
            int id = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(id);
            if (normalItemInfo != null)
            {
                string itemIconResFullPathWithConfigInfo = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_Normal, normalItemInfo);
                if (!string.IsNullOrEmpty(itemIconResFullPathWithConfigInfo) && !stringList.Contains(itemIconResFullPathWithConfigInfo))
                {
                    stringList.Add(itemIconResFullPathWithConfigInfo);
                    // The shared item icon resources are added only when the reserve item's own
                    // icon path was found.
                    StoreItemUIHelper.CollectCommonItemIconCommonResPath(stringList);
                }
            }
            string iconResPath = NpcUIHelper.GetNpcProfessionIconResPath(this.m_selCaptain.GetProfession());
            if (!string.IsNullOrEmpty(iconResPath) && !stringList.Contains(iconResPath))
                stringList.Add(iconResPath);
            // Initial and addition feats are handled the same way, each icon path built under the
            // PassiveSkill image folder from the feat's config entry.
            using (List<IdLevelInfo>.Enumerator enumerator = this.m_selCaptain.GetNpcCaptainInfo().m_dynamicInfo.m_initFeats.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ConfigDataNpcCaptainFeatsInfo captainFeatsInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(enumerator.Current.ID);
                    string captainFeatsResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", captainFeatsInfo.IconResPath);
                    if (!string.IsNullOrEmpty(captainFeatsResFullPath) && !stringList.Contains(captainFeatsResFullPath))
                        stringList.Add(captainFeatsResFullPath);
                }
            }
            using (List<IdLevelInfo>.Enumerator enumerator = this.m_selCaptain.GetNpcCaptainInfo().m_dynamicInfo.m_additionFeats.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ConfigDataNpcCaptainFeatsInfo captainFeatsInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(enumerator.Current.ID);
                    string captainFeatsResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", captainFeatsInfo.IconResPath);
                    if (!string.IsNullOrEmpty(captainFeatsResFullPath) && !stringList.Contains(captainFeatsResFullPath))
                        stringList.Add(captainFeatsResFullPath);
                }
            }
            return stringList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The base creates the controllers from UICtrlDescArray, and the first is this
            // screen's main controller. The method returns before wiring if it is missing.
            if (this.m_uiCtrlArray.Length != 0)
                this.m_mainCtrl = this.m_uiCtrlArray[0] as CaptainRetireUIController;
            if (this.m_mainCtrl == null)
                return;
            this.m_mainCtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            this.m_mainCtrl.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnBGButtonClick));
            this.m_mainCtrl.SetButtonClickListener("ConfirmButton", new Action<UIControllerBase>(this.OnConfirmButtonClick));
            this.m_mainCtrl.SetButtonClickListener("RetireConfirmButton", new Action<UIControllerBase>(this.OnRetireConfirmButtonClick));
            this.m_mainCtrl.SetButtonClickListener("RetireCancelButton", new Action<UIControllerBase>(this.OnRetireCancelButtonClick));
            this.m_mainCtrl.SetButtonClickListener("FeatBookAddButton", new Action<UIControllerBase>(this.OnEmptyFeatBookAddButtonClick));
            // The add and remove buttons each take both a click and a long-press listener. The
            // long-press handlers change the count by one per call, just like the clicks.
            this.m_mainCtrl.SetButtonLongPressingListener("FeatBookAddButton", new Action<UIControllerBase>(this.OnEmptyFeatBookAddButtonLongPressing));
            this.m_mainCtrl.SetButtonClickListener("FeatBookRemoveButton", new Action<UIControllerBase>(this.OnEmptyFeatBookRemoveButtonClick));
            this.m_mainCtrl.SetButtonLongPressingListener("FeatBookRemoveButton", new Action<UIControllerBase>(this.OnEmptyFeatBookRemoveButtonLongPressing));
            this.m_mainCtrl.EventOnCaptainFeatItemClick += new Action<int>(this.OnCaptainFeatItemClick);
            this.m_mainCtrl.EventOnCaptainFeatBookClick += new Action<UIControllerBase>(this.OnEmptyFeatBookButtonClick);
        }

        protected override void UpdateView()
        {
            // While the ShowRetirePanel mask is set, the captain info is not redrawn and only the
            // confirmation panel's state changes. A pipeline without the mask redraws the info
            // with the current captain, book count and loaded icons.
            if (!this.IsPipelineStateMaskNeedUpdate(CaptainRetireUITask.PipeLineStateMaskType.ShowRetirePanel))
                this.m_mainCtrl.UpdateCaptainRetireInfo(this.m_selCaptain, this.m_selEmptyFeatBookCount, this.m_dynamicResCacheDict);
            this.m_mainCtrl.UpdateRetireConfirmPanel(this.IsPipelineStateMaskNeedUpdate(CaptainRetireUITask.PipeLineStateMaskType.ShowRetirePanel));
            // The opening window process and, after it, the user guide trigger run only for the
            // first pipeline or a resume, not for refreshes started by the handlers.
            if (!this.m_currPipeLineCtx.m_isInitPipeLine && !this.m_currPipeLineCtx.m_isTaskResume)
                return;
            this.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel), true, null, false);
        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (!this.m_currPipeLineCtx.m_isInitPipeLine && !this.m_currPipeLineCtx.m_isTaskResume)
                return;
            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainRetireUI, new object[0]);
        }

        protected bool IsPipelineStateMaskNeedUpdate(
        CaptainRetireUITask.PipeLineStateMaskType state)
        {
            // The enum value is passed as an int to the current pipeline context's update mask.
            return this.m_currPipeLineCtx.IsNeedUpdate((int) state);
        }

        protected void EnablePipelineStateMask(
        CaptainRetireUITask.PipeLineStateMaskType state)
        {
            // OnConfirmButtonClick adds the mask to the context just before calling
            // StartUpdatePipeLine.
            this.m_currPipeLineCtx.AddUpdateMask((int) state);
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // The closing window process plays first. The task pauses and OnCloseUI fires only in
            // its completion callback.
            this.PlayUIProcess(this.m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true, (p, r) =>
            {
                this.Pause();
                if (this.OnCloseUI == null)
                    return;
                this.OnCloseUI();
            }, false);
        }

        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
                return;
            this.CloseItemSimpleInfoPanel();
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
                return;
            this.EnableUIInput(false);
            this.CloseItemSimpleInfoPanel();
            // When the controller reports that a feat book can be kept, a confirmation step is
            // shown through the ShowRetirePanel mask; otherwise the retire request goes out at
            // once.
            if (this.m_mainCtrl.CanRemainFeatBook)
            {
                this.EnablePipelineStateMask(CaptainRetireUITask.PipeLineStateMaskType.ShowRetirePanel);
                this.EnableUIInput(true);
                this.StartUpdatePipeLine(null, true, false, true, null);
            }
            else
                this.SendCaptainRetireReq();
        }

        private void OnRetireCancelButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
                return;
            // A refresh started without the ShowRetirePanel mask redraws the main info and passes
            // false to the confirmation panel update.
            this.StartUpdatePipeLine(null, true, false, true, null);
        }

        private void OnRetireConfirmButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
                return;
            this.EnableUIInput(false);
            this.SendCaptainRetireReq();
        }

        private void SendCaptainRetireReq()
        {
            // Input stays disabled until the net task stops, so the request cannot be sent twice.
            this.EnableUIInput(false, false);
            // The request carries the captain's instance id, the kept feat id and the chosen book
            // count as they stand at this moment.
            HiredCaptainRetireReqNetTask captainRetireReqNetTask = new HiredCaptainRetireReqNetTask(this.m_selCaptain.GetInstanceId(), this.m_remainFeatId, this.m_selEmptyFeatBookCount);
            captainRetireReqNetTask.EventOnStop += task =>
            {
                this.EnableUIInput(true, true);
                HiredCaptainRetireReqNetTask task1 = task as HiredCaptainRetireReqNetTask;
                // On a network error the handler returns after re-enabling input, leaving the
                // screen unchanged.
                if (task1.IsNetworkError)
                    return;
                // A result of 0 opens the retire report with the retired captain and the store
                // changes, and passes it the current OnCaptainRetired delegate before this task
                // pauses. Any other result is shown as an error code, and the view is refreshed.
                if (task1.CaptainRetireResult == 0)
                {
                    CaptainRetireReportUITask.StartCaptainRetireReportUITask(task1.RetiredCaptain, task1.StoreItemUpdateInfoList, this.OnCaptainRetired);
                    this.Pause();
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task1.CaptainRetireResult, true);
                    this.EnableUIInput(true);
                    this.StartUpdatePipeLine(null, true, false, true, null);
                }
            };
            captainRetireReqNetTask.Start(null, null);
        }

        private void OnEmptyFeatBookAddButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
                return;
            this.CloseItemSimpleInfoPanel();
            // With no books in the store, a tip is shown and nothing changes. At the store count,
            // further adds are ignored.
            if (this.m_emptyFeatBookCountInItemStore == 0)
            {
                string stringInStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainRetireFail_NoEmptyFeatBook, new object[0]);
                TipWindowUITask.ShowTipWindow(stringInStringTableWithId);
                return;
            }
            if (this.m_selEmptyFeatBookCount >= this.m_emptyFeatBookCountInItemStore)
                return;
            ++this.m_selEmptyFeatBookCount;
            // The increment is provisional: the recalculation may take it back if the keep rate is
            // already at its maximum.
            this.UpdateFeatBookCountAndRemainProbability();
        }

        private void OnEmptyFeatBookAddButtonLongPressing(UIControllerBase ctrl)
        {
            this.CloseItemSimpleInfoPanel();
            if (this.m_emptyFeatBookCountInItemStore == 0)
            {
                ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                // The long-press tip text is read from a string table entry by its numeric id
                // through the client config loader.
                string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(262).ValueStrKey);
                TipWindowUITask.ShowTipWindow(stringInDefaultStringTable);
                return;
            }
            if (this.m_selEmptyFeatBookCount >= this.m_emptyFeatBookCountInItemStore)
                return;
            ++this.m_selEmptyFeatBookCount;
            this.UpdateFeatBookCountAndRemainProbability();
        }

        private void OnEmptyFeatBookRemoveButtonClick(UIControllerBase ctrl)
        {
            if (this.m_emptyFeatBookCountInItemStore == 0)
                return;
            this.CloseItemSimpleInfoPanel();
            // The count never drops below 0. The recalculation still runs at 0, so the view and
            // rate are refreshed.
            if (this.m_selEmptyFeatBookCount - 1 >= 0)
                --this.m_selEmptyFeatBookCount;
            this.UpdateFeatBookCountAndRemainProbability();
        }

        private void OnEmptyFeatBookRemoveButtonLongPressing(UIControllerBase ctrl)
        {
            if (this.m_emptyFeatBookCountInItemStore == 0)
                return;
            this.CloseItemSimpleInfoPanel();
            if (this.m_selEmptyFeatBookCount - 1 >= 0)
                --this.m_selEmptyFeatBookCount;
            this.UpdateFeatBookCountAndRemainProbability();
        }

        private void OnCaptainFeatItemClick(int featId)
        {
            if (!this.IsUIInputEnable)
                return;
            this.CloseItemSimpleInfoPanel();
            // Clicking the feat that is already chosen does nothing, so the book count is not
            // reset.
            if (this.m_remainFeatId == featId)
                return;
            LBNpcCaptainFeats clickedFeat = null;
            foreach (LBNpcCaptainFeats feat in this.m_selCaptain.GetAdditionFeats())
            {
                if (feat.GetFeatsId() == featId)
                {
                    clickedFeat = feat;
                    break;
                }
            }
            // Only addition feats can be chosen. Ship-type and static feats are refused with their
            // own tips, and the selection stays as it was.
            if (clickedFeat.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                string shipFeatTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainRetire_ShipFeatCanNotRemain, new object[0]);
                TipWindowUITask.ShowTipWindow(shipFeatTip);
                return;
            }
            if (clickedFeat.IsStatic())
            {
                string staticFeatTip = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_HiredCaptainRetire_StaticFeatCanNotRemain, new object[0]);
                TipWindowUITask.ShowTipWindow(staticFeatTip);
                return;
            }
            this.m_mainCtrl.SetChooseFeatState(CaptainRetireUIController.ChooseFeatState.FeatSelected);
            for (int index = 0; index < this.m_selCaptain.GetAdditionFeats().Count; ++index)
            {
                LBNpcCaptainFeats feat = this.m_selCaptain.GetAdditionFeats()[index];
                if (feat.GetFeatsId() != featId)
                {
                    // Ship-type and static feats are skipped when clearing the selection marks, so
                    // only choosable feats are unmarked.
                    if (feat.GetFeatsType() != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship && !feat.IsStatic())
                        this.m_mainCtrl.UpdateFeatItemSelectState(index, false);
                }
                else
                {
                    this.m_mainCtrl.UpdateFeatItemSelectState(index, true);
                    this.m_remainFeatId = featId;
                    // Choosing a different trait resets the book count to 0, both on screen and in
                    // m_selEmptyFeatBookCount, and the rate is recalculated for the new trait.
                    this.m_selEmptyFeatBookCount = 0;
                    this.m_mainCtrl.UpdateEmptyFeatBookCount(0);
                    this.UpdateFeatBookCountAndRemainProbability();
                    this.m_mainCtrl.UpdateFeatInfoPanel(feat, false, this.m_dynamicResCacheDict);
                }
            }
        }

        private void OnEmptyFeatBookButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnEmptyFeatBookButtonClick");
            int id = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            ConfigDataNormalItemInfo normalItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(id);
            // Builds a stand-alone store item for the reserve book from its config entry with
            // count 1, only for display.
            FakeLBStoreItem fakeItem = new FakeLBStoreItem(normalItemInfo, StoreItemType.StoreItemType_Normal, normalItemInfo.IsBindOnPick, false, 1);
            // "NoButton" is passed as the button mode of the info panel. UseInput with the
            // controller's dummy position sets where it appears.
            string buttonMode = "NoButton";
            Vector3 dummyPos = this.m_mainCtrl.GetItemSimpleInfoPanelDummyPos();
            if (this.EventOnShowItemSimpleInfo != null)
                this.EventOnShowItemSimpleInfo(fakeItem, dummyPos, buttonMode, ItemSimpleInfoUITask.PositionType.UseInput, false);
        }

        private void GetCacheDataFromUIIntent()
        {
            UIIntentCustom intent = this.CurrentIntent as UIIntentCustom;
            // If the intent is not a custom intent, m_selCaptain keeps its current value.
            if (intent == null)
                return;
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            object param;
            if (intent.TryGetParam(ParamKey_CaptainInstanceId, out param))
            {
                ulong captainInsId = (ulong) param;
                // The captain is looked up in the player's hired captain management by instance
                // id.
                this.m_selCaptain = playerContext.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInsId);
            }
        }

        private void UpdateFeatBookCountAndRemainProbability()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The rate comes from the captain, the chosen feat and the book count. It is computed
            // even with no feat chosen.
            double remainRate = playerContext.GetLBHiredCaptainManagement().CalcRetireFeatsReserveRate(this.m_selCaptain, this.m_remainFeatId, this.m_selEmptyFeatBookCount);
            // An added book is refused once the rate is already at least 1.0 and the new rate
            // would exceed 1.0. For example, with 3 books shown at 1.0, adding a fourth gives 1.1,
            // so the tip appears and the count returns to 3. Going from 0.9 to 1.2 is accepted,
            // because the previous rate was below 1.0.
            if (remainRate > 1.0 && this.m_remainRate >= 1.0 && this.m_selEmptyFeatBookCount > this.m_shownEmptyFeatBookCount)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_CaptainRetireReserveFeatMaxRate, new object[0]);
                // Only a step that raised the count above the shown count is taken back here.
                --this.m_selEmptyFeatBookCount;
                return;
            }
            // On acceptance the count and rate shown and both remembered values are updated
            // together, keeping later comparisons in step with the view.
            this.m_mainCtrl.UpdateEmptyFeatBookCount(this.m_selEmptyFeatBookCount);
            this.m_shownEmptyFeatBookCount = this.m_selEmptyFeatBookCount;
            this.m_mainCtrl.UpdateFeatRemainingProbability(remainRate);
            this.m_remainRate = remainRate;
        }

        private void CloseItemSimpleInfoPanel()
        {
            // Only raises the event. Closing the panel is left to the subscriber.
            if (this.EventOnCloseItemSimpleInfo != null)
                this.EventOnCloseItemSimpleInfo();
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
        /// Pipeline update flags for this task. ShowRetirePanel makes UpdateView show the retire
        /// confirmation step instead of redrawing the captain info.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            ShowRetirePanel = 0,
        }
    }
}

/*
 * Runs a modal panel where the player picks how many of one store item to use and sends the use
 * request to the server. A caller starts it with an intent that carries the item and, optionally,
 * a guide flag. The item is read from the intent on start and resume, and the data cache stage
 * sets the owned total and the use cap. Button, long-press and slider handlers then move the
 * chosen count through SetItemCurrCount and refresh the view. On confirm, a StoreItemUseReqNetTask
 * sends the item index and count. On success the returned currency and item updates are kept in
 * public lists for the caller, and the panel returns to the previous task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using Timer = EllaLio.ZendaNex.Runtime.Timer;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonItemUseUITask : UITaskBase
    {
        /// <summary>
        /// Intent parameter key under which the selected ILBStoreItemClient is stored and read
        /// back.
        /// </summary>
        public static string ParamKey_CurrItem = "CurrItem";
        public const string TaskName = "CommonItemUseUITask";
        private List<StoreItemUpdateInfo> m_useResultItemList = new List<StoreItemUpdateInfo>();
        private List<CurrencyUpdateInfo> m_useResultCurrencyList = new List<CurrencyUpdateInfo>();

        public List<StoreItemUpdateInfo> UseResultItemList
        {
            get { return m_useResultItemList; }
        }

        public List<CurrencyUpdateInfo> UseResultCurrencyList
        {
            get { return m_useResultCurrencyList; }
        }

        /// <summary>
        /// Set from the item's normal config when a confirm is sent, and reset to
        /// NormalItemType_Normal whenever the data cache is rebuilt.
        /// </summary>
        public NormalItemType CurrNormalItemType { get; private set; }

        private CommonItemUseUIController m_mainCtrl;

        private ILBStoreItemClient m_currItem;
        protected int m_itemTotalCount;
        /// <summary>
        /// The count the player has chosen. SetItemCurrCount keeps it at 1 or more.
        /// </summary>
        protected int m_itemCurrCount;

        /// <summary>
        /// 各类道具使用上限不一样，这里统一记录道具使用上限
        /// </summary>
        protected int m_maxUseCount;

        /// <summary>
        /// True from the start of UpdateView until PostUpdateView. Slider change events raised in
        /// that window are ignored, so values pushed into the panel are not read back as player
        /// input.
        /// </summary>
        protected bool m_isDuringUpdateView;

        /// <summary>
        /// Set when a long press begins. The press handlers measure elapsed time from here to scale
        /// each step.
        /// </summary>
        protected DateTime m_addButtonLongPressStartTime;
        protected DateTime m_removeButtonLongPressStartTime;

        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "CommonItemUseUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/CommonItemUseUIPrefab.prefab",
                m_isUILayer = true
            },
        };
        /// <summary>
        /// The controller description names the same layer as the layer description above, which
        /// ties the controller to that prefab.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CommonItemUseUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonItemUseUIController"),
                m_ctrlName = "CommonItemUseUIController"
            },
        };

        /// <summary>
        /// Null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Registers the task under the class name through the base constructor.
        /// </summary>
        public CommonItemUseUITask(string name)
            : base(typeof(CommonItemUseUITask).Name)
        {


        }
        #region Task Implement

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The item is read from the intent before base.OnStart is called, because
            // UpdateDataCache dereferences m_currItem.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineCtxStateFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The intent is read again on resume, since ClearContextOnPause nulled the item. The
            // main layer is pushed back if it has left the layer stack.
            InitPipeLineCtxStateFromUIIntent(intent);
            if (MainLayer != null &&
                MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Resets the context on pause, with the count set back to its minimum of 1, so a later
        /// resume starts fresh.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            m_currItem = null;
            m_itemTotalCount = 0;
            m_itemCurrCount = 1;
            m_maxUseCount = 0;

            base.ClearContextOnPause();
        }

        #endregion

        #region BasePanelLifeCycle

        /// <summary>
        /// The cache is rebuilt only on the first pipeline or on resume. Other pipeline runs keep
        /// the chosen count instead of resetting it to 1.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine ||
                m_currPipeLineCtx.m_isTaskResume)
            {
                return true;
            }

            return false;
        }

        protected override void UpdateDataCache()
        {
            // The cap starts at the owned total, and only the hired-captain case lowers it.
            m_itemTotalCount = m_currItem.GetItemCount();
            m_itemCurrCount = 1;
            // 依据道具类型调整m_maxUseCount
            m_maxUseCount = m_itemTotalCount;
            if (m_currItem.GetItemType() == StoreItemType.StoreItemType_Normal)
            {
                var configInfo = m_currItem.GetConfigInfo<ConfigDataNormalItemInfo>();
                if (configInfo != null && configInfo.NormalItemType == NormalItemType.NormalItemType_HiredCaptainAdd)
                {
                    // The hiring limit is 100 minus the current captain list size. With 97
                    // captains, at most 3 can be used. If the list already holds 100 or more, the
                    // limit is kept at 1, so the count never drops to zero or below.
                    m_maxUseCount = Math.Max(1, 100 -
                                    PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count);
                }
            }

            // Results from an earlier confirm stay readable until the next start or resume clears
            // them here.
            m_useResultCurrencyList.Clear();
            m_useResultItemList.Clear();
            CurrNormalItemType = NormalItemType.NormalItemType_Normal;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine ||
                m_currPipeLineCtx.m_isTaskResume)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the shared item icon resources plus this item's own icon. The item icon is skipped
        /// when no path is found for its config.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> dynamicResPathList = new List<string>();
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(dynamicResPathList);
            string resPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(m_currItem.GetItemType(),
                m_currItem.GetConfigInfo<object>());
            if (!string.IsNullOrEmpty(resPath))
            {
                dynamicResPathList.Add(resPath);
            }

            return dynamicResPathList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        #endregion

        #region UI Init

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used, matching the single entry in the controller
            // description array.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CommonItemUseUIController;
            }

            if (m_mainCtrl != null)
            {
                // 取消
                m_mainCtrl.SetButtonClickListener("CancelButton", OnCancelButtonClick);
                // A tap on the background closes the panel the same way the cancel button does.
                m_mainCtrl.SetButtonClickListener("BGButton", OnCancelButtonClick);
                // 确认
                m_mainCtrl.SetButtonClickListener("ConfirmButton", OnComfirmButtonClick);
                // 増加
                m_mainCtrl.SetButtonClickListener("AddButton", OnAddItemButtonClick);
                m_mainCtrl.SetButtonLongPressStartListener("AddButton", OnAddItemButtonLongPressStart);
                m_mainCtrl.SetButtonLongPressingListener("AddButton", OnAddItemButtonLongPressed);
                // 減小
                m_mainCtrl.SetButtonClickListener("RemoveButton", OnRemoveButtonClick);
                m_mainCtrl.SetButtonLongPressStartListener("RemoveButton", OnRemoveButtonLongPressStart);
                m_mainCtrl.SetButtonLongPressingListener("RemoveButton", OnRemoveButtonLongPressed);
                // Max
                m_mainCtrl.SetButtonClickListener("MaxButton", OnMaxButtonClick);
                // 滑块
                m_mainCtrl.EventOnItemCountSliderValueChanged += OnItemCountSliderValueChanged;
            }
        }

        protected override void UpdateView()
        {
            m_isDuringUpdateView = true;
            // The cached dynamic resources are passed in so the controller can show the item icon.
            m_mainCtrl.UpdateItemUsePanelInfo(m_currItem, m_itemTotalCount, m_itemCurrCount, m_dynamicResCacheDict);
            
            // Runs on every view update, but only acts while the repeatable guide flag is set.
            StartRepeatableUserGuide();
        }

        protected override void PostUpdateView()
        {
            m_isDuringUpdateView = false;
        }

        #endregion

        #region UI Event Handler

        protected void OnCancelButtonClick(UIControllerBase ctrl)
        {
            ReturnPreUITask();
        }

        /// <summary>
        /// Sends the use request with the item's store index and the chosen count. A network error
        /// leaves the panel open with no message. A nonzero ack logs an error, shows the error tip
        /// and also keeps the panel open. Only a zero ack appends the results and returns.
        /// </summary>
        protected void OnComfirmButtonClick(UIControllerBase ctrl)
        {
            // The item type is recorded before sending the request, so callers can read
            // CurrNormalItemType after return. Items without normal item config info count as normal.
            var normalConfigInfo = m_currItem.GetConfigInfo<ConfigDataNormalItemInfo>();
            CurrNormalItemType = normalConfigInfo != null
                ? normalConfigInfo.NormalItemType
                : NormalItemType.NormalItemType_Normal;
            
            // The chosen count already lies within 1 and the cap because every change goes through
            // SetItemCurrCount.
            StoreItemUseReqNetTask task =
                new StoreItemUseReqNetTask(m_currItem.GetStoreItemIndex(), m_itemCurrCount);

            task.EventOnStop += (Task obj) =>
            {
                var returnTask = obj as StoreItemUseReqNetTask;
                {
                    if (returnTask.IsNetworkError)
                    {
                        return;
                    }

                    if (returnTask.AckResult != 0)
                    {
                        Debug.LogError(string.Format("StoreItemUseReqNetTask error: returnTask.AckResult = {0}",
                            returnTask.AckResult));
                        TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult, true);
                    }
                    else
                    {
                        m_useResultCurrencyList.AddRange(returnTask.CurrencyUpdateInfoList);
                        m_useResultItemList.AddRange(returnTask.StoreItemUpdateInfoList);
                        ReturnPreUITask();
                    }
                }
            };
            
            task.Start(null, null);
        }

        /// <summary>
        /// Same request flow as the button handler, for callers outside the UI. On success it
        /// stores onEnd in m_onConfirmCallbackEnd before returning to the previous task. On error
        /// or network failure, onEnd is not stored.
        /// </summary>
        public void OnComfirmButtonClick(Action<bool> onEnd)
        {
            var normalConfigInfo = m_currItem.GetConfigInfo<ConfigDataNormalItemInfo>();
            CurrNormalItemType = normalConfigInfo != null
                ? normalConfigInfo.NormalItemType
                : NormalItemType.NormalItemType_Normal;
            
            StoreItemUseReqNetTask task =
                new StoreItemUseReqNetTask(m_currItem.GetStoreItemIndex(), m_itemCurrCount);

            task.EventOnStop += (Task obj) =>
            {
                var returnTask = obj as StoreItemUseReqNetTask;
                {
                    if (returnTask.IsNetworkError)
                    {
                        return;
                    }

                    if (returnTask.AckResult != 0)
                    {
                        Debug.LogError(string.Format("StoreItemUseReqNetTask error: returnTask.AckResult = {0}",
                            returnTask.AckResult));
                        TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.AckResult, true);
                    }
                    else
                    {
                        m_useResultCurrencyList.AddRange(returnTask.CurrencyUpdateInfoList);
                        m_useResultItemList.AddRange(returnTask.StoreItemUpdateInfoList);
                        m_onConfirmCallbackEnd = onEnd;
                        ReturnPreUITask();
                    }
                }
            };
            
            task.Start(null, null);
        }
        
        protected void OnAddItemButtonClick(UIControllerBase ctrl)
        {
            // For example, with 10 owned, a cap of 3 and 3 chosen, the count stays at 3 and the
            // cap tip is shown.
            int count = m_itemCurrCount + 1;
            SetItemCurrCount(count, true);

            // 刷新
            StartUpdatePipeLine(m_currIntent);
        }

        protected void OnAddItemButtonLongPressStart(UIControllerBase ctrl)
        {
            m_addButtonLongPressStartTime = ZendaNex.Runtime.Timer.m_currTime;
        }

        protected void OnAddItemButtonLongPressed(UIControllerBase ctrl)
        {
            // The step size comes from the controller, given the seconds since the press began, so
            // a longer hold can change the count faster.
            int count = m_itemCurrCount +
                        m_mainCtrl.GetLongPressValueChangSpeed(
                            (float)(ZendaNex.Runtime.Timer.m_currTime - m_addButtonLongPressStartTime)
                            .TotalSeconds);

            SetItemCurrCount(count, true);
            // 刷新
            StartUpdatePipeLine(m_currIntent);
        }

        protected void OnRemoveButtonClick(UIControllerBase ctrl)
        {
            // From 1, this gives 0, which SetItemCurrCount raises back to 1.
            int count = m_itemCurrCount - 1;
            SetItemCurrCount(count, true);

            // 刷新
            StartUpdatePipeLine(m_currIntent);
        }

        protected void OnRemoveButtonLongPressStart(UIControllerBase ctrl)
        {
            m_removeButtonLongPressStartTime = ZendaNex.Runtime.Timer.m_currTime;
        }

        protected void OnRemoveButtonLongPressed(UIControllerBase ctrl)
        {
            int count = m_itemCurrCount -
                        m_mainCtrl.GetLongPressValueChangSpeed(
                            (float)(ZendaNex.Runtime.Timer.m_currTime - m_removeButtonLongPressStartTime)
                            .TotalSeconds);

            SetItemCurrCount(count, true);
            // 刷新
            StartUpdatePipeLine(m_currIntent);
        }

        protected void OnMaxButtonClick(UIControllerBase ctrl)
        {
            // Requests the full owned total. SetItemCurrCount then lowers it to any smaller cap,
            // with no tip because showErrorTips is false.
            SetItemCurrCount(m_itemTotalCount);

            // 刷新
            StartUpdatePipeLine(m_currIntent);
        }

        protected void OnItemCountSliderValueChanged(float value)
        {
            if (m_isDuringUpdateView)
            {
                return;
            }

            // The slider value is scaled by the owned total and truncated. With 20 owned, 0.37
            // gives 7.4, so the count is 7, and 0 gives 0, which is raised to 1. Only the count
            // display is refreshed here, not the full pipeline.
            float count = m_itemTotalCount * value;
            SetItemCurrCount((int)count);
            m_mainCtrl.UpdateItemUseCount(m_itemTotalCount, m_itemCurrCount);
        }

        #endregion

        #region Logic Method

        /// <summary>
        /// Intent parameter key for the flag that requests the repeatable guide on the confirm
        /// button.
        /// </summary>
        public const string ParamKeyIsRepeatableUserGuide = "IsRepeatableUserGuide";

        /// <summary>
        /// Clamps the count in order. Values of 0 or less become 1. Next, if the cap is below the
        /// owned total, values above the cap become the cap. Otherwise, values above the total
        /// become the total. With 10 owned and a cap of 3, 5 becomes 3. With the cap equal to the
        /// total of 10, 12 becomes 10.
        /// </summary>
        protected void SetItemCurrCount(int count, bool showErrorTips = false)
        {
            m_itemCurrCount = count;
            if (m_itemCurrCount <= 0)
            {
                m_itemCurrCount = 1;
            }
            else if (m_maxUseCount < m_itemTotalCount && m_itemCurrCount > m_maxUseCount)
            {
                m_itemCurrCount = m_maxUseCount;
                // The cap can be below the total only after the hired-captain branch in
                // UpdateDataCache, so the config read here belongs to that item type.
                if (showErrorTips &&
                    m_currItem.GetConfigInfo<ConfigDataNormalItemInfo>().NormalItemType ==
                    NormalItemType.NormalItemType_HiredCaptainAdd)
                {
                    // 提示上限
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1320,
                        true);
                }
            }
            else if (m_itemCurrCount > m_itemTotalCount)
            {
                m_itemCurrCount = m_itemTotalCount;
            }
        }

        #endregion

        #region UITask Event Handler

        /// <summary>
        /// Holds the onEnd passed to the public confirm overload, and is set only when that request
        /// succeeds.
        /// </summary>
        public Action<bool> m_onConfirmCallbackEnd;

        /// <summary>
        /// Builds an intent named after this task with the item as its parameter. The result is
        /// null if the started task is not a CommonItemUseUITask.
        /// </summary>
        public static CommonItemUseUITask StartCommonItemUseUITask(ILBStoreItemClient item, Action<bool> onEnd = null)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(ParamKey_CurrItem, item);
            return
                UIManager.Instance.StartUITask(intent, onEnd: onEnd) as CommonItemUseUITask;
        }

        #endregion

        #region Intent Methods

        protected void InitPipeLineCtxStateFromUIIntent(UIIntent intent)
        {
            var intentCus = intent as UIIntentCustom;
            // The intent is cast to UIIntentCustom, the type both static starters create.
            m_currItem = intentCus.GetClassParam<ILBStoreItemClient>(ParamKey_CurrItem);

            // Repeatable
            InitRepeatableDataFromIntent(intentCus);
        }

        protected void ReturnPreUITask()
        {
            // The task pauses in both branches. Only a returnable intent also hands control back
            // to the task that opened this one.
            var intent = m_currIntent as UIIntentReturnable;
            if (intent != null)
            {
                Pause();
                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
            }
            else
            {
                Pause();
            }
        }

        #endregion

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }


        #region Repeatable Methods

        private bool m_isRepeatableUserGuide = false;

        /// <summary>
        /// Same as StartCommonItemUseUITask, but also sets the guide flag and passes no end
        /// callback.
        /// </summary>
        public static CommonItemUseUITask StartRepeatableUserGuideCommonItemUseUITask(ILBStoreItemClient item)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(ParamKey_CurrItem, item);
            intent.SetParam(ParamKeyIsRepeatableUserGuide, true);

            return UIManager.Instance.StartUITask(intent) as CommonItemUseUITask;
        }

        /// <summary>
        /// Start means the guide should be shown on the next view update, and None means it is
        /// finished.
        /// </summary>
        enum GuideState
        {
            None,
            Start,
        }

        private GuideState m_currGuideState;

        private void InitRepeatableDataFromIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return;
            }

            // The flag is read and then written back as false on the intent, so a resume with the
            // same intent does not show the guide again.
            m_isRepeatableUserGuide = intent.GetStructParam<bool>(ParamKeyIsRepeatableUserGuide);
            intent.SetParam(ParamKeyIsRepeatableUserGuide, false);
            m_currGuideState = GuideState.Start;
        }

        private void StartRepeatableUserGuide()
        {
            // The guide is skipped while another user guide is running. It highlights the confirm
            // button in the main layer's camera space.
            if (m_isRepeatableUserGuide && !UserGuideUITask.IsInUserGuide())
            {
                switch (m_currGuideState)
                {
                    case GuideState.Start:

                        var rectTrans = m_mainCtrl.ConfirmButton.transform as RectTransform;
                        RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera, rectTrans,
                            (bool res) => { ResetGuideState(); }, true);
                        break;
                }
            }
        }

        private void ResetGuideState()
        {
            m_isRepeatableUserGuide = false;
            m_currGuideState = GuideState.None;
        }

        /// <summary>
        /// Stays true from intent read until the guide's end callback clears it.
        /// </summary>
        public bool IsRepeatableUserGuide
        {
            get { return m_isRepeatableUserGuide; }
        }

        #endregion
    }
}

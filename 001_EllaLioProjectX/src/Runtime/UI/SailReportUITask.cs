/*
 * Runs the sail report window as a UI task. It declares one layer and one SailReportController,
 * loads the sprites the report needs, and fills the controller from one of two sources: a shared
 * chat report passed in the intent, or the local player's own report. Starting reads the intent
 * options and collects dynamic resources; UpdateView then shows the window and inserts the data.
 * When an item detail task moves on to another task, this task pauses and sets a pipeline mask, so
 * the next resume skips data caching, resource loading and the view refresh. Closing hides the
 * window, stops the task and goes back.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SailReportUITask : UITaskBase
    {
        private static readonly string m_resPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/NavigationalReport/SailReportUIPrefab.prefab";

        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc()
            {
                m_layerName = "SailReportLayer",
                m_layerResPath = m_resPath,
                m_isUILayer = true
            }
        };

        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "SailReportLayer",
                m_attachPath = "/",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SailReportController"),
                m_ctrlName = "SailReportController"
            }
        };


        private SailReportController m_controller;

        /// <summary>
        /// Intent flag: when true, the open sound is skipped once; InitDataFromUIIntent clears it
        /// after reading.
        /// </summary>
        public const string ParamKeyNotPlayOpenSound = "NotPlayOpenSound";
        private bool m_isPlayOpenSound = true;

        public SailReportUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// A null chatInfo means the player's own report, which also enables the share button; a
        /// non-null one shows a shared report that cannot be shared again. The returnable intent
        /// lets closing go back to returnIntent.
        /// </summary>
        public static SailReportUITask StartSailReportTask(UIIntent returnIntent, ChatContentSailReport chatInfo = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(returnIntent, TaskName);
            intent.SetParam(InfoKey, chatInfo);
            return UIManager.Instance.StartUITask(intent) as SailReportUITask;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The overrides below read m_currPipeLineCtx, so it is fetched here before
            // base.OnStart.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitDataFromUIIntent(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            UnregisterEvents();
            base.OnStop();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // While the ignore mask is set, the intent is not re-read, so the sound flag keeps its
            // previous value.
            m_currPipeLineCtx.m_isTaskResume = true;
            if (!m_currPipeLineCtx.IsNeedUpdate(IgnoreAllPipeLineUpdate))
            {
                InitDataFromUIIntent(intent as UIIntentCustom);
            }
            // Pushes the main layer back if it is not in the scene stack;
            // InitLayerStateOnLoadAllResCompleted makes the same check.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
        }


        /// <summary>
        /// Returns false while the ignore mask is set, which skips data caching on that pass; the
        /// next method gates resource loading the same way.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return !m_currPipeLineCtx.IsNeedUpdate(IgnoreAllPipeLineUpdate);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return !m_currPipeLineCtx.IsNeedUpdate(IgnoreAllPipeLineUpdate);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            // Common item icon paths are added only on the initial pipeline, not on resume passes.
            if (m_currPipeLineCtx.m_isInitPipeLine)
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            // Every event setting's background is loaded, not only those in this report. The base
            // path matches the one SailReportEventController builds, so its cache lookup finds the
            // sprite.
            var setting = ConfigDataLoader.GetAllConfigDataSailReportEventSetting();
            foreach (var settingInfo in setting)
            {
                var resPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", settingInfo.Value.BgImage);
                // The Contains check keeps paths unique; two settings sharing one image add a
                // single path.
                if (!resPathList.Contains(resPath))
                    resPathList.Add(resPath);
            }
            if (CurrentIntent is UIIntentCustom intent)
            {
                ChatContentSailReport chatInfo = intent.GetClassParam<ChatContentSailReport>(InfoKey);
                // Gather item icons come from the shared report when it has a gather list.
                // Otherwise, including the case of a shared report whose list is null, they come
                // from the player's own report.
                if (chatInfo != null && chatInfo.m_sailGatherItems != null)
                {
                    foreach (var gather in chatInfo.m_sailGatherItems)
                    {
                        var itemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(gather.m_itemType, gather.m_id);
                        string path = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(gather.m_itemType, itemConfigInfo);
                        if (!resPathList.Contains(path))
                            resPathList.Add(path);
                    }
                }
                else if (m_player.GetLBSailReport().GetSailGatherItems() != null)
                {
                    foreach (var item in m_player.GetLBSailReport().GetSailGatherItems())
                    {
                        var itemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(item.m_type, item.m_configId);
                        string path = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.m_type, itemConfigInfo);
                        if (!resPathList.Contains(path))
                            resPathList.Add(path);
                    }
                }
            }
            return resPathList;
        }

        protected override void UpdateView()
        {
            // Nothing is redrawn while the ignore mask is set.
            if (m_currPipeLineCtx.IsNeedUpdate(IgnoreAllPipeLineUpdate))
            {
                return;
            }
            if (m_controller != null)
            {
                // The open animation plays only the first time; the callback sets m_animPlayed, so
                // later refreshes show the window without it.
                m_controller.ShowWindow(true, !m_animPlayed, (bool res) =>
                  {
                      m_animPlayed = true;
                  });
                if (m_isPlayOpenSound)
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_SailReportOpen);
                if (CurrentIntent is UIIntentCustom intent)
                {
                    ChatContentSailReport chatInfo = intent.GetClassParam<ChatContentSailReport>(InfoKey);
                    // Sharing is offered only for the player's own report.
                    m_controller.m_shareButton.gameObject.SetActive(chatInfo == null);
                    if (chatInfo != null)
                    {
                        // The callback is passed on for the event rows and plays each row's Show
                        // state.
                        m_controller.InsertData(chatInfo, m_dynamicResCacheDict, (SailReportEventController ctrl) =>
                        {
                            ctrl.ShowEvent();
                        });
                    }
                    else
                    {
                        if (m_player != null)
                        {
                            m_controller.InsertData(m_player.GetLBSailReport(), m_dynamicResCacheDict, (SailReportEventController ctrl) =>
                            {
                                ctrl.ShowEvent();
                            });
                            // Read is called only for the player's own report, after InsertData.
                            m_player.GetLBSailReport().Read();
                        }
                        else
                        {
                            Debug.LogError("SailReport 获取玩家信息错误");
                        }

                    }
                }
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used; the descriptor array declares exactly one.
            if (m_uiCtrlArray.Length > 0)
            {
                m_controller = m_uiCtrlArray[0] as SailReportController;
            }

            if (null != m_controller)
            {
                //注册关闭按钮事件
                m_controller.SetButtonClickListener("m_closeButton", CloseSailReportPanel);
                // UnregisterEvents clears these two listeners and calls ClearItemEvent again when
                // the task stops. ClearItemEvent also runs here before OpenItemDetail is
                // subscribed.
                m_controller.SetButtonClickListener("m_shareButton", ShareReport);
                m_controller.ClearItemEvent();
                m_controller.EventShouldOpenItemDetail += OpenItemDetail;
            }
        }

        private ItemSimpleInfoUITask m_itemTask;
        private void UnregisterEvents()
        {
            if (m_controller == null)
                return;
            m_controller.SetButtonClickListener("m_closeButton", null);
            m_controller.SetButtonClickListener("m_shareButton", null);
            m_controller.ClearItemEvent();
        }

        private void OpenItemDetail(FakeLBStoreItem item, Vector3 pos)
        {
            // A new detail task starts only when none exists, or when the tapped item differs by
            // type or config id. Tapping the same item again does nothing here.
            if (m_itemTask == null || !m_itemTask.IsTheSameItem(item.GetItemType(), item.GetConfgId()))
            {
                // Items with detail info open in the OnlyDetail mode, others in NoButton. The
                // popup is placed at the given input position.
                m_itemTask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, this.CurrentIntent, true, pos,
                    ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? "OnlyDetail" : "NoButton", ItemSimpleInfoUITask.PositionType.UseInput, false, null, null, false, true, true);
                // Existing handlers on the detail task are removed before this task's handler is
                // added.
                m_itemTask.UnregisterAllEvent();
                m_itemTask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            // Pauses this task and sets the ignore mask, so the resume after that other task skips
            // the intent re-read, data cache, resource loading and view refresh. The 3D layer
            // behind is blurred.
            this.Pause();
            this.m_currPipeLineCtx.AddUpdateMask(IgnoreAllPipeLineUpdate);
            SceneManager.Instance.Enable3DLayerBlur(true);
        }

        private void InitDataFromUIIntent(UIIntentCustom intent)
        {
            // Defaults to playing the sound when the intent is missing or is not a UIIntentCustom.
            m_isPlayOpenSound = true;
            if (intent != null)
            {
                m_isPlayOpenSound = !intent.GetStructParam<bool>(ParamKeyNotPlayOpenSound);
                // Resetting the flag makes the suppression one-shot: a later start or resume with
                // this intent plays the sound.
                intent.SetParam(ParamKeyNotPlayOpenSound, false);
            }
         }

        private void CloseSailReportPanel(UIControllerBase ctrl)
        {
            // Hides the window with animation; the task is stopped and navigation happens only in
            // the completion callback.
            m_controller.ShowWindow(false, true, (bool res) =>
              {
                  Stop();
                  // A returnable intent with no previous intent stops the task without navigating;
                  // any other intent type returns to the basic UI task.
                  if (CurrentIntent is UIIntentReturnable intent)
                  {
                      if (intent.PrevTaskIntent != null)
                          UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                  }
                  else
                  {
                      CommonUITaskHelper.ReturnToBasicUITask(null);
                  }
              });
        }

        private void ShareReport(UIControllerBase ctrl)
        {
            if (CurrentIntent is UIIntentCustom intent)
            {
                ChatContentSailReport chatInfo = intent.GetClassParam<ChatContentSailReport>(InfoKey);
                // A shared report cannot be shared again; UpdateView also hides the button in this
                // case.
                if (chatInfo != null)
                {
                    return;
                }
                ChatLinkSendUITask task = ChatLinkSendUITask.SendChatContentSailReport(null);
                // The handler unsubscribes itself on the first pause, so it fires once per share.
                task.EventOnPause += OnReturnFromAnotherTask;
            }
        }

        /// <summary>
        /// Raises EventOnReturnFromAnotherTask when the chat send task pauses.
        /// </summary>
        protected void OnReturnFromAnotherTask(Task task)
        {
            task.EventOnPause -= OnReturnFromAnotherTask;
            if (EventOnReturnFromAnotherTask != null)
            {
                EventOnReturnFromAnotherTask();
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        public bool CheckIntent(UIIntent intent)
        {
            // Reference comparison: true only for the same intent object.
            return m_currIntent == intent;
        }

        public event Action EventOnReturnFromAnotherTask;

        private bool m_animPlayed;
        /// <summary>
        /// Re-evaluated on every access; it is null when the player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext m_player => GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        public const string TaskName = "SailReportUITask";
        private const string InfoKey = "Info";

        /// <summary>
        /// Mask bit added when an item detail task leads to another task. IsNeedUpdate with this
        /// bit gates the resume re-read, caching, loading and view steps.
        /// </summary>
        private const int IgnoreAllPipeLineUpdate = 1;
    }
}

/*
 * Shows a full-screen report for a retired hired captain, with the captain's portrait, profession
 * icon and the store items that changed, and opens an item detail popup when one of those items is
 * tapped. The static starter packs the captain and the update list into a custom intent and
 * subscribes a close callback. The base pipeline then calls UpdateDataCache to read those params
 * back, CollectAllDynamicResForLoad to gather sprite paths, InitAllUIControllers to wire clicks,
 * and UpdateView to fill the controller. Tapping the background plays the hide process, pauses the
 * task and raises the close event, unless an item popup is open.
 */
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainRetireReportUITask : UITaskBase
    {
        // 输入参数
        public const string ParamKey_RetiredCaptain = "RetiredCaptain";
        public const string ParamKey_StoreItemUpdateInfoList = "StoreItemUpdateInfoList";

        /// <summary>
        /// Raised from OnBGButtonClick and set to null in OnStop, so subscribers are dropped when
        /// the task stops.
        /// </summary>
        public event Action OnRetireReportClose;

        private CaptainRetireReportUIController m_mainCtrl;
        private LBStaticHiredCaptain m_retiredCaptain;
        private List<StoreItemUpdateInfo> m_storeItemUpdateInfoList;
        /// <summary>
        /// Non-null while an item popup started here is open. It blocks the background close and
        /// lets a second tap on the same item be recognised. It is reset when the popup pauses or
        /// that item is tapped again.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("FullScreenLayer")
        };

        /// <summary>
        /// This is the only descriptor, so its controller lands at index 0 of m_uiCtrlArray, which
        /// InitAllUIControllers casts to the main controller.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc(
                        "CaptainRetireReportUIController",
                        "FullScreenLayer",
                        "Assets/GameProject/GameData/Datas/UI/CaptainRetireReportUI/CaptainRetireReportUIPrefab.prefab",
                        0) { m_ctrlTypeName = "CaptainRetireReportUIController" }
        };

        /// <summary>
        /// The name argument is ignored; the task is always named after its class, the same name
        /// the starter puts in its intent.
        /// </summary>
        public CaptainRetireReportUITask(string name)
            : base(typeof(CaptainRetireReportUITask).Name)
        {
        }

        #region 静态方法

        /// <summary>
        /// Returns null and logs an error when UIManager does not yield an instance of this class.
        /// </summary>
        public static CaptainRetireReportUITask StartCaptainRetireReportUITask(LBStaticHiredCaptain retiredCaptain, List<StoreItemUpdateInfo> updateInfoList, Action onRetireReprotClose)
        {
            UIIntentCustom intent = new UIIntentCustom(typeof(CaptainRetireReportUITask).Name);
            intent.SetParam(ParamKey_RetiredCaptain, retiredCaptain);
            intent.SetParam(ParamKey_StoreItemUpdateInfoList, updateInfoList);

            CaptainRetireReportUITask task = UIManager.Instance.StartUITask(intent) as CaptainRetireReportUITask;
            if (task == null)
            {
                Debug.LogError("Fail to start CaptainLevelUpReportUITask!");
                return null;
            }

            // 注册任务销毁事件
            task.OnRetireReportClose -= onRetireReprotClose;
            // Removing the delegate before adding it keeps at most one subscription of the same
            // callback.
            task.OnRetireReportClose += onRetireReprotClose;

            return task;
        }

        #endregion

        #region 复写基类的方法

        /// <summary>
        /// The main layer is pushed only when it is not already InStack, so a resume never pushes
        /// it twice.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Only the captain is dropped here. It is read from the intent again on the next
            // pipeline run, because IsNeedUpdateDataCache always returns true.
            m_retiredCaptain = null;
            
            base.OnPause();
            
        }

        protected override void OnStop()
        {
            // Detaches the handlers attached in InitAllUIControllers; the null check covers a stop
            // before the controller was created.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("ButtonBG", null);
                m_mainCtrl.EventOnReaminBookItemClick -= OnItemClick;
            }

            m_retiredCaptain = null;
            this.OnRetireReportClose = null;

            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
                // Every pipeline run rereads the intent params into the cached fields.
                return true;
        }

        protected override void UpdateDataCache()
        {
            GetCacheDataFromUIIntent();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Resources are collected only with a captain present, because
            // CollectAllDynamicResForLoad dereferences m_retiredCaptain without checking it.
            return m_retiredCaptain != null;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Each path is added at most once through a Contains check, and null or empty paths
            // are skipped.
            List<string> destResPathList = new List<string>();

            // 加载卡牌立绘
            int npcId = m_retiredCaptain.GetResId();
            // The portrait path comes from the talker config looked up by the captain's resource
            // id.
            ConfigDataNpcTalkerResInfo talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcId);
            string bodyIconResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
            if (!string.IsNullOrEmpty(bodyIconResPath))
            {
                if (!destResPathList.Contains(bodyIconResPath))
                    destResPathList.Add(bodyIconResPath);
            }

            // 加载卡牌职业
            string iconResPath = NpcUIHelper.GetNpcProfessionIconResPath(m_retiredCaptain.GetProfession());
            if (!string.IsNullOrEmpty(iconResPath))
            {
                if (!destResPathList.Contains(iconResPath))
                    destResPathList.Add(iconResPath);
            }

            // Normal items whose config id equals this configured constant contribute no icons.
            int defaultGiftItemConfigId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainRetireReserveFeatItemId).Value;
            // The list is iterated without a null check, so the intent must carry it whenever a
            // captain is given.
            foreach (StoreItemUpdateInfo info in m_storeItemUpdateInfoList)
            {
                // Uses m_item when present and falls back to m_bindItem otherwise.
                StoreItemInfo storeItemInfo = info.m_item != null ? info.m_item : info.m_bindItem;
                switch (storeItemInfo.m_itemInfo.m_type)
                {
                    case StoreItemType.StoreItemType_Normal:
                        if (storeItemInfo.m_itemInfo.m_configId == defaultGiftItemConfigId)
                        {
                            // This break leaves only the switch, so the loop goes on to the next
                            // entry.
                            break;
                        }
                        ConfigDataNormalItemInfo normalItemInfo =
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(storeItemInfo.m_itemInfo.m_configId);
                        string itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                            "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", normalItemInfo.IconResPath);
                        if (!string.IsNullOrEmpty(itemIconResPath))
                        {
                            if (!destResPathList.Contains(itemIconResPath))
                                destResPathList.Add(itemIconResPath);
                        }

                        // A normal item loads a sub-rank icon in addition to its own icon.
                        string itemRankIconResPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(normalItemInfo.SubRank);
                        if (!string.IsNullOrEmpty(itemRankIconResPath))
                        {
                            if (!destResPathList.Contains(itemRankIconResPath))
                                destResPathList.Add(itemRankIconResPath);
                        }

                        break;
                    // Feats books load only their icon and no rank icon.
                    case StoreItemType.StoreItemType_FeatsBook:
                        ConfigDataNpcCaptainFeatsBookInfo captainFeatsBookInfo =
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(storeItemInfo.m_itemInfo.m_configId);
                        string itemIconResPathForNpcCaptainFeatsBook =
                            CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", captainFeatsBookInfo.IconResPath);
                        if (!string.IsNullOrEmpty(itemIconResPathForNpcCaptainFeatsBook))
                        {
                            if (!destResPathList.Contains(itemIconResPathForNpcCaptainFeatsBook))
                                destResPathList.Add(itemIconResPathForNpcCaptainFeatsBook);
                        }
                        break;
                    // Head icons and any other types need no preloaded sprite here.
                    case StoreItemType.StoreItemType_PlayerHeadIcon:
                        break;
                    default:
                        break;
                }
            }

            return destResPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // The controllers follow the order of m_uiCtrlDescArray, so index 0 is the report
            // controller.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CaptainRetireReportUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("ButtonBG", this.OnBGButtonClick);
                m_mainCtrl.EventOnReaminBookItemClick += OnItemClick;
            }
        }

        protected override void UpdateView()
        {
            // The dynamic resource cache is passed along so the controller can use the sprites
            // loaded from the collected paths.
            m_mainCtrl.SetCaptainRetireReportInfo(this.m_retiredCaptain, this.m_storeItemUpdateInfoList, m_dynamicResCacheDict);
            // The show call differs from the hide call in OnBGButtonClick only in its first
            // argument, true here and false there.
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(true, false, true, UIProcess.ProcessExecMode.Parallel));

            // The leave voice plays on the initial pipeline or on a resume, not on other view
            // refreshes.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                CharacterUIHelper.PlayCaptainLeaveTalkAudio(this.m_retiredCaptain);
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
        #endregion


        private void GetCacheDataFromUIIntent()
        {
            // Without a custom intent the cached fields keep their previous values.
            var intent = CurrentIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }

            object param;
            if (intent.TryGetParam(ParamKey_RetiredCaptain, out param))
            {
                // The captain uses a direct cast, which throws on a wrong type, while the list
                // uses as and becomes null instead.
                m_retiredCaptain = (LBStaticHiredCaptain)param;
            }

            if (intent.TryGetParam(ParamKey_StoreItemUpdateInfoList, out param))
            {
                m_storeItemUpdateInfoList = param as List<StoreItemUpdateInfo>;
            }
        }

        protected void OnBGButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("CaptainRetireReportUITask OnBGButtonClick");

            // Taps are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }

            // While an item popup is open, a background tap does not close the report.
            if (m_itemSimpleInfoUITask != null)
            {
                return;
            }

            // Pause runs in the completion callback, after the hide process finishes. The close
            // event below is raised at once, without waiting for that process.
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false, false, true, UIProcess.ProcessExecMode.Parallel), true,
                        (process, res) =>
                        {
                            Pause();
                        });

            if (OnRetireReportClose != null)
                OnRetireReportClose();
        }

        private void OnItemClick(ItemInfo itemInfo, int index)
        {
            Debug.Log("CaptainRetireReportUITask OnMemoryButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // Tapping the item whose popup is already open only forgets the reference and returns,
            // without starting a new popup.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }

            // The ItemInfo is wrapped in a FakeLBStoreItem so the helper and the popup receive a
            // store item.
            FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
            // Items with detail info open in "OnlyDetail" mode, and all others open in "NoButton"
            // mode.
            var subMode = ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? "OnlyDetail" : "NoButton";
            // The popup is placed relative to the tapped slot index, and the controller also
            // reports a position type through the out parameter.
            var pos = m_mainCtrl.GetItemSimpleInfoPos(index, out var posType);

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item,
                                         null,
                                         false,
                                         pos,
                                         subMode,
                                         posType,
                                         false);
            if (m_itemSimpleInfoUITask != null)
            {
                // Clears handlers left on the popup before attaching these. The pause handler is
                // removed before it is added, so it is never attached twice.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                m_itemSimpleInfoUITask.EventOnPause -= OnItemSimpleInfoUITaskPaused;
                m_itemSimpleInfoUITask.EventOnPause += OnItemSimpleInfoUITaskPaused;
            }
        }

        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string name)
        {
            // When the popup moves on to another task, this report pauses as well.
            Pause();
        }

        private void OnItemSimpleInfoUITaskPaused(Task task)
        {
            // Clearing the reference re-enables the background close and lets a new popup open on
            // the next item tap.
            this.m_itemSimpleInfoUITask = null;
        }
    }
}

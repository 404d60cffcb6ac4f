/*
 * Runs the drop-box contents screen as a UI task. The intent carries a drop box and a refresh
 * flag, and these turn on pipeline masks. The overridden pipeline hooks read those masks to decide
 * whether to rebuild the item cache, load icons, redraw the whole list or one entry, and update
 * the info panel. Items flow from the drop box's list for the local player into
 * m_cachedStoreItemList, which drives resource loading, the list view and the info panel. Item
 * clicks set masks and restart the pipeline, while back, detail and share either leave the screen
 * or open another task.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DropBoxItemStoreUITask : UITaskBase
    {
        /// <summary>
        /// InitDataFromUIIntent reads these intent parameter keys and resets them after each read.
        /// A later resume with the same intent therefore only refreshes if IsRefreshAll is set true
        /// again.
        /// </summary>
        public static string ParamKey_IsRefreshAll = "IsRefreshAll";
        public static string ParamKey_DropBox = "DropBox";

        /// <summary>
        /// Values are cast to int and passed to AddUpdateMask and IsNeedUpdate on the pipeline
        /// context.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshItemList = 0,
            IsRefreshSingleItem = 1,
            IsUpdateSelectItemSimpleInfo = 2,
            IsNeedLoadDynamicRes = 3,
        }

        private DropBoxItemStoreUIController m_mainCtrl;

        /// <summary>
        /// Sorted snapshot of the box's items for the local player. m_selectedItemIndex indexes
        /// into it, and -1 means no selection.
        /// </summary>
        private List<ILBStoreItemClient> m_cachedStoreItemList = new List<ILBStoreItemClient>();
        private int m_selectedItemIndex;

        /// <summary>
        /// Replaced only when an intent arrives with IsRefreshAll true; otherwise the previous box
        /// is kept.
        /// </summary>
        private ILBSpaceDropBox m_currDropBox;

        public DropBoxItemStoreUITask(string name)
            : base(typeof(DropBoxItemStoreUITask).Name)
        {
        }

        /// <summary>
        /// The context must be fetched before InitDataFromUIIntent, because that method writes
        /// masks into m_currPipeLineCtx.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = this.GetPipeLineCtx();
            InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Input is re-enabled here because OnItemDetailButtonClick disables it before pausing. The
        /// layer is pushed again if it is not in the stack.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            EnableUIInput(true);
            InitDataFromUIIntent(intent);
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // m_mainCtrl comes from the first controller slot, which matches the single entry in
            // m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as DropBoxItemStoreUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("BackButton", OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener("BackGroundButton", OnBackButtonClick);
            }
            if (m_mainCtrl.m_itemStoreListUICtrl != null)
            {
                // The item type toggles and the store space and dropdown region are hidden for
                // this screen.
                m_mainCtrl.m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false, false);
                m_mainCtrl.m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
                m_mainCtrl.m_itemStoreListUICtrl.EventOnItemClicked += OnItemListClick;
            }
            if (m_mainCtrl.m_itemSimpleInfoUICtrl != null)
            {
                m_mainCtrl.m_itemSimpleInfoUICtrl.SetButtonClickListener("DetailButton", OnItemDetailButtonClick);
                m_mainCtrl.m_itemSimpleInfoUICtrl.SetButtonClickListener("ShareButton", OnShareButtonClick);
                m_mainCtrl.m_itemSimpleInfoUICtrl.ShowBlackBackGround(true);
            }
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        protected override bool IsNeedUpdateDataCache() 
        {
            // Only a full list refresh rebuilds the cache. New items can need new icons, so it
            // also flags dynamic resource loading. A selection-only change skips both steps.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                return true;
            }
            return false;
        }

        protected override bool IsNeedLoadDynamicRes() 
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        protected override void UpdateDataCache() 
        {
            // Each entry is wrapped in FakeLBStoreItem so it can be stored as an
            // ILBStoreItemClient. A null list leaves the cache empty.
            m_cachedStoreItemList.Clear();

            var itemInfoList = m_currDropBox.GetDropItemList4Player(PlayerCtx.m_gameUserId);
            if(itemInfoList != null)
            {
                foreach (var itemInfo in itemInfoList)
                {
                    m_cachedStoreItemList.Add(new FakeLBStoreItem(itemInfo));
                }
            }
            // Indices used for selection refer to positions after this sort, not to the order
            // returned by the drop box.
            m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathListForLoad = new List<string>();
            foreach (var itemInfo in m_cachedStoreItemList)
            {
                // Items with no icon path are logged and skipped, so the load list can be shorter
                // than the cache. The config id is computed only for the warning.
                if (itemInfo != null)
                {
                    var itemClient = itemInfo;
                    var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(itemClient);
                    if (!string.IsNullOrEmpty(resPath))
                    {
                        resPathListForLoad.Add(resPath);
                    }
                    else
                    {
                        var configId = ClientStoreItemBaseHelper.GetItemConfigId(itemClient.GetItemType(), itemClient.GetConfigInfo<object>());
                        Debug.LogWarning("掉落箱子里的物品找不到资源：" + itemClient.GetItemType() + ":" + configId);
                    }
                }
            }
            // Shared icon and info resources are added only on the first pipeline run.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathListForLoad);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathListForLoad);
            }
            return resPathListForLoad;
        }

        protected override void UpdateView() 
        {
            // On first start or resume the open state plays. The effect registration is paired
            // with the unregister in the completion callback, which runs whatever isSuccess is.
            if ( m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                RegUpdateViewPlayingEffect(null);
                var process = m_mainCtrl.ShowOrHideUI(true);
                PlayUIProcess(process, true, (proc, isSuccess) =>
                {
                    UnregUpdateViewPlayingEffect(null);
                });
            }
            UpdateItemListUI();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo))
            {
                ShowSelectedItemInfo();
            }
        }

        private void UpdateItemListUI()
        {
            // The title is taken from the current box on every view update.
            m_mainCtrl.SetDropBoxItemStoreTitleName(m_currDropBox.GetLBDropBox().GetName());
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                var uiProcess = m_mainCtrl.m_itemStoreListUICtrl.CreateUIShowOrHideProcess(true, false);
                PlayUIProcess(uiProcess, true);
            }

            // A full refresh redraws the whole list with the current selection, which is -1 after
            // InitDataFromUIIntent. Otherwise a selection change updates only the single selected
            // entry.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshItemList))
            {
                m_mainCtrl.m_itemStoreListUICtrl.UpdateItemStoreList(m_cachedStoreItemList, m_dynamicResCacheDict, 0, m_selectedItemIndex);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleItem))
            {
                m_mainCtrl.m_itemStoreListUICtrl.UpdateSingleSelectItem(m_selectedItemIndex);
            }
        }

        private void ShowSelectedItemInfo()
        {
            // -1 hides the info panel, for example right after a full refresh. Any other value is
            // used directly as an index into the cache.
            if (m_selectedItemIndex != -1)
            {
                m_mainCtrl.m_itemSimpleInfoUICtrl.gameObject.SetActive(true);
                m_mainCtrl.m_itemSimpleInfoUICtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.OnlyDetail, ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                m_mainCtrl.m_itemSimpleInfoUICtrl.UpdateItemInfo(m_cachedStoreItemList[m_selectedItemIndex], m_dynamicResCacheDict, true, true, true);
            }
            else
            {
                m_mainCtrl.m_itemSimpleInfoUICtrl.gameObject.SetActive(false);
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
        }

        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("DropBoxItemStoreUITask -- OnBackButtonClick");
            // Every handler returns early while input is disabled, such as during the detail
            // transition.
            if (!IsUIInputEnable)
            {
                return;
            }

            // The close state plays first. Only when it ends is the intent removed from the UI
            // stack and the task stopped, whether or not the process succeeded.
            var process = m_mainCtrl.ShowOrHideUI(false);
            PlayUIProcess(process, true, (proc, isSuccess) =>
            {
                UIManager.Instance.RemoveIntentFromStack(m_currIntent);
                this.Stop();
            });
        }

        private void OnItemListClick(int idx)
        {
            Debug.Log("OnItemListClick idx --  " + idx.ToString());
            if (!IsUIInputEnable)
            {
                return;
            }
            // Clicking the entry that is already selected does nothing. Example: with 8 items and
            // selection 2, clicking 5 sets the index to 5, turns on the single-item and info
            // masks, and restarts the pipeline. IsRefreshItemList stays off, so the cache is not
            // rebuilt.
            if (idx != m_selectedItemIndex)
            {
                m_selectedItemIndex = idx;
                if (idx < m_cachedStoreItemList.Count)
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleItem);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                    StartUpdatePipeLine(m_currIntent);
                }
                else
                {
                    Debug.LogError("Selected Item index out of range");
                }
            }
        }

        private void OnItemDetailButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("DropBoxItemStoreUITask -- OnItemWatchButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            // Input stays off while this task is paused, and OnResume turns it back on.
            // CurrentIntent is handed to the detail task as the intent to return to.
            EnableUIInput(false);

            var itemInfo = m_cachedStoreItemList[m_selectedItemIndex];
            Pause();
            var itemDetailInfoUITask = ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(itemInfo, CurrentIntent);
            if (itemDetailInfoUITask == null)
            {
                Debug.LogError("Start ItemDetailInfoInSpaceUITask fail");
            }
        }

        private void OnShareButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("DropBoxItemStoreUITask -- OnShareButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (!IsUIInputEnable)
            {
                return;
            }
            // The chat link is built from the selected item's type and its config id.
            var itemInfo = m_cachedStoreItemList[m_selectedItemIndex];
            ChatLinkSendUITask.SendItemChatLink(itemInfo.GetItemType(), 
                ClientStoreItemBaseHelper.GetItemConfigId(itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>()), m_currIntent);
        }

        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        protected void InitDataFromUIIntent(UIIntent uiIntent)
        {
            var intentParams = uiIntent as UIIntentCustom;
            // The intent must be a UIIntentCustom. When IsRefreshAll is true, the box is replaced,
            // both the list refresh and info masks are set, and the selection resets to -1. When
            // it is false, the existing box and selection remain.
            bool isRefreshAll = intentParams.GetStructParam<bool>(ParamKey_IsRefreshAll);
            if (isRefreshAll)
            {
                m_currDropBox = intentParams.GetClassParam<ILBSpaceDropBox>(ParamKey_DropBox);
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshItemList);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateSelectItemSimpleInfo);
                m_selectedItemIndex = -1;
            }

            // After this, the intent no longer holds the box reference and will not force a full
            // refresh when it is reused.
            intentParams.SetParam(ParamKey_IsRefreshAll, false);
            intentParams.SetParam(ParamKey_DropBox, null);
        }

        /// <summary>
        /// Because of the `as` cast, this is null if the game's player context is of another type.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx { get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; } }

        private static Comparison<ILBStoreItemClient> mtl;

        #region UI prefab resource defines
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// One layer and one controller are declared. InitAllUIControllers reads that controller at
        /// index 0 of m_uiCtrlArray.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray =
        {
            new UITaskBase.LayerDesc {m_layerName = UILayerNames.FunctionLayerName, m_layerResPath = "UI/Layers/UILayerFunction"}
        };

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UITaskBase.UIControllerDesc
            {
                m_layerName = UILayerNames.FunctionLayerName, 
                m_uiCtrlName = "UIPanel/DropBoxItemStoreUIPrefab",
            },
        };
        #endregion
    }
}

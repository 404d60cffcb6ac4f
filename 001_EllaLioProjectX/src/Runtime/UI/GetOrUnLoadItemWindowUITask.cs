/*
 * The static starter puts the item and currency update lists into a returnable intent under two
 * keys and starts the task through the UI manager. On each pipeline, UpdateDataCache rebuilds
 * m_itemList from those params, CollectAllDynamicResForLoad gathers the icon paths that list
 * needs, and UpdateView hands the list and the loaded resources to the controller. The show effect
 * plays only on first start or on resume. A close click plays the close effect, then pauses the
 * task and raises the return event. An item click opens an ItemSimpleInfoUITask tip, tracked in
 * m_itemSimpleInfoUITask until that tip pauses.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The popup that shows what the player got from using an item (or unloaded): the items and
    /// currencies of the update lists, each with the amount gained. Tapping the background closes
    /// it; tapping an item opens its tip.
    /// </summary>
    public class GetOrUnLoadItemWindowUITask : UITaskBase
    {
        /// <summary>
        /// The starter's intent targets this name.
        /// </summary>
        public const string TaskName = "GetOrUnLoadItemWindowUITask";
        /// <summary>
        /// The starter stores the two lists under these keys and UpdateDataCache reads them back,
        /// so both sides must use the same strings.
        /// </summary>
        public const string ParamKey_ItemUpdateList = "ItemUpdateList";
        public const string ParamKey_CurrencyUpdateList = "CurrencyUpdateList";

        /// <summary>
        /// The window goes to another task; true when the caller should pause.
        /// </summary>
        public event Action<bool> EventOnGetOrUnloadItemWindowEnterAnotherTask;
        /// <summary>
        /// The window closed and hands control back to the task below.
        /// </summary>
        public event Action EventOnGetOrUnloadItemWindowReturnToPreTask;

        /// <summary>
        /// Taken once from the first UI controller in InitAllUIControllers; its listeners are
        /// removed again in OnStop.
        /// </summary>
        private GetOrUnLoadItemWindowUIController m_mainCtrl;
        /// <summary>
        /// The tip opened by the last item click. It is cleared when the tip pauses or when the
        /// same item is clicked again, so the next click opens a fresh tip.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
        /// <summary>
        /// Its order is the order of the icons shown, so an index reported by the controller's
        /// click indexes this list directly.
        /// </summary>
        private readonly List<FakeLBStoreItem> m_itemList = new List<FakeLBStoreItem>();

        /// <summary>
        /// A single UI layer loaded from the window prefab; the controller desc below attaches to
        /// it through the same layer name.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("GetOrUnLoadItemWindowLayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ItemStore/GetOrUnLoadItemWindowUIPrefab.prefab")
            {
                m_isUILayer = true,
            }
        };

        /// <summary>
        /// Puts the window controller on the layer root; InitAllUIControllers reads it back as the
        /// first entry of m_uiCtrlArray.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("GetOrUnLoadItemWindowLayer", "GetOrUnLoadItemWindowUIController")
            {
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GetOrUnLoadItemWindowUIController"),
                m_attachPath = "./",
            }
        };

        public GetOrUnLoadItemWindowUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Opens the window over the task of returnIntent with the gained items and currencies.
        /// </summary>
        public static UITaskBase StartGetOrUnLoadItemWindowUITask(List<StoreItemUpdateInfo> itemUpdateList,
            List<CurrencyUpdateInfo> currencyUpdateList, UIIntent returnIntent)
        {
            // Each list goes into the intent as a param. When UpdateDataCache cannot find a key,
            // or finds a value of another type, it leaves that group out without an error.
            var intent = new UIIntentReturnable(returnIntent, TaskName);
            intent.SetParam(ParamKey_ItemUpdateList, itemUpdateList);
            intent.SetParam(ParamKey_CurrencyUpdateList, currencyUpdateList);
            var task = UIManager.Instance.StartUITask(intent);
            // A failed start is only logged and null is returned, so callers must check the
            // result.
            if (task == null)
            {
                Debug.LogError("Start GetOrUnLoadItemWindowUITask fail");
            }
            return task;
        }

        /// <summary>
        /// Shows the window again, as it was, after its caller comes back; only a paused window
        /// is resumed.
        /// </summary>
        public void ResumeUITaskWithLastIntent()
        {
            // Resumes with the intent kept from the last start, so the same lists are shown again;
            // a task in any other state is left as it is.
            if (State == TaskState.Paused)
            {
                Resume(m_currIntent);
            }
        }

        /// <summary>
        /// Drops every subscriber of both events at once; OnStop calls it so no outside handler is
        /// kept past the stop.
        /// </summary>
        public void UnregistAllEvent()
        {
            EventOnGetOrUnloadItemWindowEnterAnotherTask = null;
            EventOnGetOrUnloadItemWindowReturnToPreTask = null;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// If the main layer is no longer in the scene stack, it is pushed back before the base
        /// resume runs. That way the window is on screen again when UpdateView plays the show
        /// effect.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer != null && MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unhooks both buttons and the item click, and clears this task's own events, before the
        /// base stop, so no later click or event reaches the stopped task.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("ButtonBG", null);
                m_mainCtrl.SetButtonClickListener("ConfirmButton", null);
                m_mainCtrl.EventOnItemClick -= OnItemClick;
            }
            UnregistAllEvent();
            base.OnStop();
        }

        /// <summary>
        /// Returns true every time, so the data cache update and the dynamic resource load are
        /// requested on each pipeline, resume included.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Each update entry gives the item it changed (plain, bound or frozen) with the amount
        /// gained; each currency entry gives its currency with the amount gained. Entries that
        /// gained nothing are left out.
        /// </summary>
        protected override void UpdateDataCache()
        {
            // Cleared first so a refresh does not append to the last list; an intent that is not a
            // UIIntentCustom leaves the list empty.
            m_itemList.Clear();
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }
            object param;
            if (intent.TryGetParam(ParamKey_ItemUpdateList, out param) && param is List<StoreItemUpdateInfo>)
            {
                foreach (var info in (List<StoreItemUpdateInfo>)param)
                {
                    // Each update entry can add up to three rows, in the order plain, bound,
                    // frozen. For example, change values 5, 0 and 2 add the plain item with 5 and
                    // the frozen item with 2.
                    AddItem(info.m_item, info.m_changeValue);
                    AddItem(info.m_bindItem, info.m_bindItemChangeValue);
                    AddItem(info.m_freezingItem, info.m_freezingItemChangeValue);
                }
            }
            if (intent.TryGetParam(ParamKey_CurrencyUpdateList, out param) && param is List<CurrencyUpdateInfo>)
            {
                foreach (var info in (List<CurrencyUpdateInfo>)param)
                {
                    // The currency type's numeric value serves as the config id. The change is
                    // clamped to int range, so a change of 3,000,000,000 shows as 2,147,483,647.
                    if (info.IsEmptyInfo() || info.m_changeValue <= 0)
                    {
                        continue;
                    }
                    m_itemList.Add(new FakeLBStoreItem(StoreItemType.StoreItemType_Currency, (int)info.m_type,
                        itemCount: (int)Math.Min(info.m_changeValue, int.MaxValue)));
                }
            }
        }

        /// <summary>
        /// Skips a null slot, an entry without item info and a change of zero or less. The bind and
        /// freeze flags are carried into the row.
        /// </summary>
        private void AddItem(StoreItemInfo storeItem, int changeValue)
        {
            if (storeItem == null || storeItem.m_itemInfo == null || changeValue <= 0)
            {
                return;
            }
            var itemInfo = storeItem.m_itemInfo;
            m_itemList.Add(new FakeLBStoreItem(itemInfo.m_type, itemInfo.m_configId, itemInfo.m_isBind,
                itemInfo.m_isFreezing, changeValue));
        }

        /// <summary>
        /// Starts from the common icon resources, then adds each row's icon path once. Empty paths
        /// are dropped, and so is a second row of the same item, e.g. plain and bound, when both
        /// give the same path.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resPathList = new List<string>();
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            foreach (var item in m_itemList)
            {
                var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(item.GetItemType(), item.GetConfigInfo<object>());
                if (!string.IsNullOrEmpty(iconResPath) && !resPathList.Contains(iconResPath))
                {
                    resPathList.Add(iconResPath);
                }
            }
            return resPathList;
        }

        /// <summary>
        /// The m_mainCtrl check means the controller is looked up and wired only once, even if this
        /// method runs again.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_mainCtrl == null && m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GetOrUnLoadItemWindowUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("ButtonBG", OnCloseButtonClick);
                    m_mainCtrl.SetButtonClickListener("ConfirmButton", OnCloseButtonClick);
                    m_mainCtrl.EventOnItemClick += OnItemClick;
                }
            }
        }

        protected override void UpdateView()
        {
            // The icons are refreshed on every pipeline, but the show effect plays only on first
            // start or on resume.
            m_mainCtrl.UpdateItemList(m_itemList, m_dynamicResCacheDict);
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(true, false));
            }
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // Both the background and the confirm button come here. The task pauses and hands back
            // only when the close effect ends, so the effect plays out first.
            if (!IsUIInputEnable)
            {
                return;
            }
            PlayUIProcess(m_mainCtrl.CreateMainWindowProcess(false, false), true, (process, res) =>
            {
                Pause();
                if (EventOnGetOrUnloadItemWindowReturnToPreTask != null)
                {
                    EventOnGetOrUnloadItemWindowReturnToPreTask();
                }
            });
        }

        /// <summary>
        /// A second click on the item whose tip is open closes the tip's link instead.
        /// </summary>
        private void OnItemClick(int index)
        {
            // Ignored while UI input is off, and for an index outside m_itemList.
            if (!IsUIInputEnable || index < 0 || index >= m_itemList.Count)
            {
                return;
            }
            var item = m_itemList[index];
            // The match is by item type and config id only, so a plain row and a bound row of the
            // same item count as the same item.
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(item.GetItemType(), item.GetConfgId()))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }
            // Items with detail info get the detail-only tip; all others get a tip without
            // buttons.
            var mode = ClientStoreItemBaseHelper.IsItemHasDetailInfo(item)
                ? ItemSimpleInfoUITask.ItemSimpleInfoUIMode_OnlyDetail
                : ItemSimpleInfoUITask.ItemSimpleInfoUIMode_NoButton;
            // The tip opens to the right of the clicked icon's world position and is given this
            // task's intent.
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, false,
                m_mainCtrl.GetItemPosition(index), mode, ItemSimpleInfoUITask.PositionType.OnRight);
            if (m_itemSimpleInfoUITask != null)
            {
                // Old subscribers are cleared first, and the pause handler is removed before it is
                // added, so it is attached only once even if the same tip task comes back.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoEnterAnotherTask;
                m_itemSimpleInfoUITask.EventOnPause -= OnItemSimpleInfoPaused;
                m_itemSimpleInfoUITask.EventOnPause += OnItemSimpleInfoPaused;
            }
        }

        /// <summary>
        /// The item's detail opens another screen: the window pauses and tells its caller to
        /// pause too.
        /// </summary>
        private void OnItemSimpleInfoEnterAnotherTask(string taskName)
        {
            // The window pauses itself before it signals, and passes true so its caller pauses
            // too; ResumeUITaskWithLastIntent brings the window back later.
            Pause();
            if (EventOnGetOrUnloadItemWindowEnterAnotherTask != null)
            {
                EventOnGetOrUnloadItemWindowEnterAnotherTask(true);
            }
        }

        /// <summary>
        /// Once the tip pauses, the link is dropped, so the next click on any item opens a new tip.
        /// </summary>
        private void OnItemSimpleInfoPaused(Task task)
        {
            m_itemSimpleInfoUITask = null;
        }
    }
}

/*
 * Drives a panel for adding fuel from a shared guild store to hangar ships. The caller passes in
 * the ship list and the store count, and the panel shows the ships as pooled rows in a looping
 * scroll view. Each row reports a requested fuel value back to this controller. The controller
 * records the difference per ship in a list that lines up with the ship list. The remaining store
 * is always the starting total minus the sum of those differences, and the header text is redrawn
 * from that sum.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using System.Collections.Generic;
using MarchingBytes;
using System;
using EllaLio.ProjectX.Runtime;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipHangarShipSupplementFuelUIContoller : UIControllerBase
    {
        private bool m_isShow;
        private const string ShipSupplementFuelAssetName = "ShipFuelItem";
        /// <summary>
        /// Format string read from the string table once the fields are bound; it is filled with
        /// the total, a sign string and the change.
        /// </summary>
        private string m_fuelChangValue;

        private const string StateShow = "PanelOpen";
        private const string StateClose = "PanelClose";

        private const string StateNormal = "Normal";
        private const string StateRed = "Red";
        private const string StateGreen = "Green";

        /// <summary>
        /// Fuel change per ship, at the same index as m_hangarShipListCache; positive values draw
        /// from the store.
        /// </summary>
        List<int> m_changedFuelList = new List<int>();

        private int m_hangarLevel;
        private int m_unlockSlotCount;
        private int m_fuelTotalCount;
        private List<IStaticFlagShipDataContainer> m_hangarShipListCache;
        private Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        public event Action<GuildFlagShipHangarShipSupplementFuelItemUIContoller> EventOnGuildFlagHangarShipSupplementFuelItemClick;

        #region AutoBind
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        [AutoBind("./GuildStoreItemCount", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildStoreItemCountStateCtrl;
        [AutoBind("./GuildStoreItemCount", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text GuildStoreItemCount;
        [AutoBind("./ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.LoopVerticalScrollRect ScrollRect;
        [AutoBind("./ScrollView/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRoot;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool EasyObjectPool;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StateCtrl;
        #endregion

        #region Methods

        /// <summary>
        /// m_isShow is set at once, before the show or close effect has finished playing.
        /// </summary>
        public UIProcess ShowOrHidePanel(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_isShow = isShow;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(StateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The state here must be set before RefillCells, because filling a row reads
        /// m_changedFuelList at that row's index.
        /// </summary>
        public void UpdateViewGuildFlagShipHangarListUI(List<IStaticFlagShipDataContainer> hangarShipList,
            Dictionary<string,UnityEngine.Object> dynamicResCacheDict, int unlockSlotCount,
            int buildingLevel, int fuelStoreCount, int startIndex = 0)
        {
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_hangarShipListCache = hangarShipList;
            m_hangarLevel = buildingLevel;
            m_unlockSlotCount = unlockSlotCount;
            m_fuelTotalCount = fuelStoreCount;
            // Reloading discards all pending changes: one zero is added per ship, so the store
            // display returns to the plain total.
            m_changedFuelList.Clear();
            foreach (var item in hangarShipList)
            {
                m_changedFuelList.Add(0);
            }
            UpdateFuelStoreItemCount();
            ScrollRect.totalCount = hangarShipList.Count;
            ScrollRect.RefillCells(startIndex);
        }


        public bool IsShow()
        {
            return m_isShow;
        }

        /// <summary>
        /// Returns the list field itself, not a copy, so later edits in this panel show through to
        /// the caller.
        /// </summary>
        public List<int> GetChangeFuelList()
        {
            return m_changedFuelList;
        }

        #endregion
        #region Callback
        /// <summary>
        /// Instantiates the row asset as a template under ItemRoot and makes it the pool's prefab.
        /// The handler is subscribed before CreatePools, so any object the pool creates gets wired.
        /// ItemRoot is then hidden.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject fuelItemAsset = GetAssetInContainer<GameObject>(ShipSupplementFuelAssetName);
            GameObject itemGameObj = GameObject.Instantiate(fuelItemAsset);
            itemGameObj.transform.SetParent(ItemRoot, false);
            PrefabControllerCreater.CreateAllControllers(itemGameObj);
            var poolInfo = EasyObjectPool.GetPoolInfoByName(ShipSupplementFuelAssetName);
            poolInfo.prefab = itemGameObj;
            EasyObjectPool.EventOnPoolObjectCreated += OnPoolItemCreated;
            EasyObjectPool.CreatePools();
            ItemRoot.gameObject.SetActive(false);
            m_fuelChangValue = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarFuelStoreValueFormatString);
        }

        /// <summary>
        /// Runs once per pooled object. It links the row's click, fill, value-change and full-fuel
        /// callbacks back to this controller.
        /// </summary>
        private void OnPoolItemCreated(string poolName, GameObject item)
        {
            GuildFlagShipHangarShipSupplementFuelItemUIContoller ctrl = item.gameObject.GetComponent<GuildFlagShipHangarShipSupplementFuelItemUIContoller>();
            ctrl.Init(true);
            ctrl.RegisterItemClickEvent(OnGuildFlagHangarShipSupplementFuelItemClick);
            ctrl.RegisterItemNeedFillEvent(OnGuildFlagHangarShipSupplementFuelItemFill);
            ctrl.EventOnFuelValueChanged += OnFuelValueChanged;
            ctrl.EventOnAddButtonClickChanged += OnFullFuelButtonClick;
        }

        private void OnGuildFlagHangarShipSupplementFuelItemClick(UIControllerBase shipItemCtrl)
        {
            if (EventOnGuildFlagHangarShipSupplementFuelItemClick != null)
            {
                EventOnGuildFlagHangarShipSupplementFuelItemClick.Invoke((GuildFlagShipHangarShipSupplementFuelItemUIContoller)shipItemCtrl);
            }
        }

        /// <summary>
        /// Called when the scroll view binds a row to a data index. The index check guards against
        /// a stale totalCount, and the row's pending change is restored from the list.
        /// </summary>
        private void OnGuildFlagHangarShipSupplementFuelItemFill(UIControllerBase shipItemCtrl)
        {
            var item = (GuildFlagShipHangarShipSupplementFuelItemUIContoller)shipItemCtrl;
            var indexItem = item.GetItemIndex();
            if (indexItem >= m_hangarShipListCache.Count)
            {
                Debug.LogError("GuildFlagShipHangarShipSupplementFuelUIContoller 数据填充时越界");
                return;
            }
            var itemData = m_hangarShipListCache[indexItem];
            item.UpdateGuildHangarListItem(itemData, m_unlockSlotCount, m_hangarLevel, m_dynamicResCacheDict);
            item.SetFlagShipFuelChangeCount(m_changedFuelList[indexItem]);
        }

        /// <summary>
        /// fuelCount is the requested fuel level; the stored change is that level minus the ship's
        /// current fuel, truncated to int. Example: current 30, requested 50 gives a change of 20.
        /// </summary>
        private void OnFuelValueChanged(int fuelCount, GuildFlagShipHangarShipSupplementFuelItemUIContoller ctrl)
        {
            var index = ctrl.GetItemIndex();
            if (index >= m_hangarShipListCache.Count)
            {
                return;
            }
            var flagShipData = m_hangarShipListCache[index];
            if(flagShipData==null)
            {
                Debug.LogError("GuildFlagShipHangarShipSupplementFuelUIContoller shipStateWrong");
                return;
            }

            double currFuelCount = flagShipData.GetCurrShipFuel();
            int fuelCountInStore = GetFuelStoreCount();

            // The store figure already excludes this ship's own change, so that change is added
            // back to compare against what is available to this ship. Example: total 100 with
            // changes [20] leaves a store of 80, so a request of 150 exceeds 80+30+20=130.
            if (fuelCount > fuelCountInStore + flagShipData.GetCurrShipFuel() + m_changedFuelList[index])
            {
                ctrl.SetFlagShipFuelChangeCount(fuelCountInStore + m_changedFuelList[index]);
                return;
            }

            m_changedFuelList[index] = fuelCount - (int)currFuelCount;
            UpdateFuelStoreItemCount();
            ctrl.UpdateFuelValue();
        }

        /// <summary>
        /// Tops the ship up to its configured capacity, EnergyPackageStoreSize. If the passed value
        /// plus the store falls short, a tip is shown and the row gets what can be afforded
        /// instead.
        /// </summary>
        private void OnFullFuelButtonClick(int currFuelCount, GuildFlagShipHangarShipSupplementFuelItemUIContoller ctrl)
        {
            var index = ctrl.GetItemIndex();
            if (index >= m_hangarShipListCache.Count)
            {
                return;
            }
            var flagShipData = m_hangarShipListCache[index];
            if (flagShipData == null)
            {
                Debug.LogError("GuildFlagShipHangarShipSupplementFuelUIContoller shipStateWrong");
                return;
            }

            int fuelCountInStore = GetFuelStoreCount();
            int maxFuelCount = flagShipData.GetConfRelativeData().EnergyPackageStoreSize;
            if (currFuelCount + fuelCountInStore < maxFuelCount)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-3009, true);
                // Example: capacity 200, ship fuel 30, store 80 and a passed value of 50. Since
                // 130 < 200, the row is set to 50+80-30 = 100.
                ctrl.SetFlagShipFuelChangeCount(currFuelCount + fuelCountInStore - (int)flagShipData.GetCurrShipFuel());
                return;
            }
            ctrl.SetFlagShipFuelChangeCount(maxFuelCount - (int)flagShipData.GetCurrShipFuel());
        }

        /// <summary>
        /// Example: total 100 with changes [20, -5] gives a total change of 15, so 85 is left in
        /// the store.
        /// </summary>
        private int GetFuelStoreCount()
        {
            return m_fuelTotalCount - GetTotalChange();
        }

        private int GetTotalChange()
        {
            int totalChange = 0;
            foreach(var diff in m_changedFuelList)
            {
                totalChange += diff;
            }
            return totalChange;
        }

        /// <summary>
        /// The sign is flipped so that fuel flowing back into the store reads as positive. Changes
        /// [-10] give +10 in the Green state with a "+" prefix, and changes [15] give -15 in the
        /// Red state, where the number carries its own minus sign.
        /// </summary>
        private void UpdateFuelStoreItemCount()
        {
            int change = -GetTotalChange();
            if(change == 0)
            {
                GuildStoreItemCountStateCtrl.SetToUIStateExtra(StateNormal);
                GuildStoreItemCount.text = m_fuelTotalCount.ToString();
            }
            else if(change > 0)
            {
                GuildStoreItemCountStateCtrl.SetToUIStateExtra(StateGreen);
                GuildStoreItemCount.text = string.Format(m_fuelChangValue, m_fuelTotalCount, "+", change);
            }
            else
            {
                GuildStoreItemCountStateCtrl.SetToUIStateExtra(StateRed);
                GuildStoreItemCount.text = string.Format(m_fuelChangValue, m_fuelTotalCount, string.Empty, change);
            }
        }
        #endregion
    }
}

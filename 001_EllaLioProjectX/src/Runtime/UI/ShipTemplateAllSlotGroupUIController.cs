/*
 * Shows a ship template's high, middle and low slots, with one pooled slot-group controller for
 * each filled slot. UpdateShipTemplateWeaponEquipGroup runs three passes. Each pass counts the
 * non-empty slots, grows or shrinks that type's controller list through the pool, then fills each
 * controller. The item count shown is store stock plus the amount already fitted on the ship,
 * compared with the template's required amount. Fill reads the lists given to SetEquipedItemList
 * and SetNeedEquipedItemList, so those lists should be set before an update. Clicks from pooled
 * controllers are re-raised through this class's own events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{ 
    

    public class ShipTemplateAllSlotGroupUIController : CommonMenuItemUIController
    {
        
        /// <summary>
        /// The int is the position among the filled slots of that type, not the slot's position in
        /// the template. For slots [empty, A], A reports index 0.
        /// </summary>
        public event Action<UIControllerBase, ShipEquipSlotType, int> EventOnItemClick;
        public event Action<UIControllerBase, NpcShopItemType, int> EventOnItemBuyClick;

        [AutoBind("./UnusedItemRoot", AutoBindAttribute.InitState.NotInit)]
        public Transform UnusedItemRoot;
        [AutoBind("./Viewport/SlotGroupPanel/HighSlotGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform HighSlotGroupRoot;
        [AutoBind("./Viewport/SlotGroupPanel/MiddleSlotGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform MiddleSlotGroupRoot;
        [AutoBind("./Viewport/SlotGroupPanel/LowSlotGroup", AutoBindAttribute.InitState.NotInit)]
        public Transform LowSlotGroupRoot;
        [AutoBind("./UnusedItemRoot", AutoBindAttribute.InitState.NotInit)]
        public EasyObjectPool EasyPool;
        static string PoolName = "WeaponEquipSlotGroupItem";

        /// <summary>
        /// Each list holds the active controllers for one slot type in display order. A
        /// controller's list index equals the index passed to its SetSlotInfo.
        /// </summary>
        List<ShipTemplateSlotGroupUIController> m_highSlotGroupCtrlList = new List<ShipTemplateSlotGroupUIController>();
        List<ShipTemplateSlotGroupUIController> m_middleSlotGroupCtrlList = new List<ShipTemplateSlotGroupUIController>();
        List<ShipTemplateSlotGroupUIController> m_lowSlotGroupCtrlList = new List<ShipTemplateSlotGroupUIController>();

        /// <summary>
        /// Fitted items whose counts are added to store stock. The list below holds required totals
        /// from the template, matched by item type and config id.
        /// </summary>
        List<FakeLBStoreItem> m_equipedItemInShip = new List<FakeLBStoreItem>();
        List<FakeLBStoreItem> m_needItemInTemplete = new List<FakeLBStoreItem>();

        /// <summary>
        /// Kept from the last non-null update and passed unchanged to every slot controller.
        /// </summary>
        Dictionary<string, UnityEngine.Object> m_assetDict = null;

        // 刷新整个列表显示
        public void UpdateShipTemplateWeaponEquipGroup(ShipCustomTemplateInfo shipTempalteInfo, Dictionary<string, UnityEngine.Object> assetDict)
        {
            // A null template leaves the current display and the stored asset dictionary
            // untouched.
            if (shipTempalteInfo == null)
            {
                return;
            }
            m_assetDict = assetDict;

            UpdateHighSlotGroup(shipTempalteInfo.m_highSlot);
            UpdateMiddleLowSlotGroup(shipTempalteInfo.m_middleSlot, m_middleSlotGroupCtrlList, MiddleSlotGroupRoot, ShipEquipSlotType.ShipEquipSlotType_Middle);
            UpdateMiddleLowSlotGroup(shipTempalteInfo.m_lowSlot, m_lowSlotGroupCtrlList, LowSlotGroupRoot, ShipEquipSlotType.ShipEquipSlotType_Low);
        }

        /// <summary>
        /// Takes a copy of the entries, so later changes to the caller's list have no effect. Null
        /// just empties it.
        /// </summary>
        public void SetEquipedItemList(List<FakeLBStoreItem> equipedItemList)
        {
            m_equipedItemInShip.Clear();
            if (equipedItemList != null)
            {
                m_equipedItemInShip.AddRange(equipedItemList);
            }
        }

        public void SetNeedEquipedItemList(List<FakeLBStoreItem> equipedItemList)
        {
            m_needItemInTemplete.Clear();
            if (equipedItemList != null)
            {
                m_needItemInTemplete.AddRange(equipedItemList);
            }
        }


        /// <summary>
        /// The handler is subscribed before CreatePools, so objects the pool builds during
        /// CreatePools are also handled.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            EasyPool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            EasyPool.CreatePools();
        }

        protected void UpdateHighSlotGroup(List<ConfHighSlotInfo> highSlotList)
        {
            // A high slot counts only if it is non-null with a nonzero ItemId. For [A, null, id 0,
            // B], the count is 2, and A and B fill controllers 0 and 1.
            int equipedCount = 0;
            for (int i = 0; i < highSlotList.Count; i++)
            {
                if (highSlotList[i] != null && highSlotList[i].ItemId != 0)
                {
                    equipedCount++;
                }
            }
            // The root is hidden when nothing is fitted. The controller list is still trimmed to
            // zero below.
            HighSlotGroupRoot.gameObject.SetActive(equipedCount > 0);
            PrepareSlotGroupCtrlList(m_highSlotGroupCtrlList, equipedCount, HighSlotGroupRoot);
            int index = 0;
            for (int i = 0; i < highSlotList.Count; i++)
            {
                if (highSlotList[i] != null && highSlotList[i].ItemId != 0)
                {
                    FillHighSlotGroup(m_highSlotGroupCtrlList[index], highSlotList[i]);
                    m_highSlotGroupCtrlList[index].SetSlotInfo(ShipEquipSlotType.ShipEquipSlotType_High, index);
                    index++;
                }
            }
        }

        protected void UpdateMiddleLowSlotGroup(List<int> slotList, 
            List<ShipTemplateSlotGroupUIController> ctrlList,Transform ctrlRoot,
            ShipEquipSlotType slotType)
        {
            int equipedCount = 0;
            for (int i = 0; i < slotList.Count; i++)
            {
                // A config id of zero marks an empty middle or low slot.
                if (slotList[i] != 0)
                {
                    equipedCount++;
                }
            }
            ctrlRoot.gameObject.SetActive(equipedCount > 0);
            PrepareSlotGroupCtrlList(ctrlList, equipedCount, ctrlRoot);
            int index = 0;
            for (int i = 0; i < slotList.Count; i++)
            {
                if (slotList[i] != 0)
                {
                    FillMiddleLowSlotGroup(ctrlList[index], slotList[i]);
                    ctrlList[index].SetSlotInfo(slotType, index);
                    index++;
                }
            }
        }

        protected void FillHighSlotGroup(ShipTemplateSlotGroupUIController highSlotCtrl, ConfHighSlotInfo highSlotInfo)
        {
            ProjectXPlayerContext pxpc = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            LogicBlockItemStoreClient itemStoreClient = pxpc.GetLBItemStore() as LogicBlockItemStoreClient;
            // 合装武器
            FakeLBStoreItem weaponItem = new FakeLBStoreItem(highSlotInfo.ItemType, highSlotInfo.ItemId, false, false);
            // Available = store stock + fitted. For example, 2 in store plus 1 on the ship shows
            // 3.
            int weaponCount = itemStoreClient.GetMSStoreItemCountById(highSlotInfo.ItemType, highSlotInfo.ItemId);
            int weaponOwnCount = GetEquipedItemCount(weaponItem);
            weaponItem.SetItemCount(weaponCount + weaponOwnCount);
            // 合装武器需求量
            int weaponNeedCount = GetTotalNeedItemCount(weaponItem);
            bool weaponIsNeedByStore = CheckIsNeedByItemFromMall(weaponItem, weaponNeedCount);
            // 弹药
            FakeLBStoreItem ammoItem = new FakeLBStoreItem(highSlotInfo.AmmoItemType, highSlotInfo.AmmoItemId, false, false);
            ammoItem.SetItemCount(itemStoreClient.GetMSStoreItemCountById(highSlotInfo.AmmoItemType, highSlotInfo.AmmoItemId)
                                + GetEquipedItemCount(ammoItem));
            // 弹药需求量
            int ammoNeedCount = GetTotalNeedItemCount(ammoItem);
            // The ammo amount shown is the weapon config's clip size, or 0 when the weapon has no
            // ConfigDataWeaponInfo.
            int ammoClipCount = 0;
            ConfigDataWeaponInfo weaponInfo = weaponItem.GetConfigInfo<ConfigDataWeaponInfo>();
            if (weaponInfo != null)
            {
                ammoClipCount = weaponInfo.AmmoClipSize;
            }
            bool ammoIsNeedByStore = CheckIsNeedByItemFromMall(ammoItem,ammoNeedCount);
            // The weapon quantity per slot is fixed at 1. The need and available counts come from
            // the template-wide totals above.
            highSlotCtrl.UpdateShipTemplateSlotGroup(weaponItem, 
                1, weaponNeedCount, weaponIsNeedByStore, 
                ammoItem, ammoClipCount, ammoNeedCount, ammoIsNeedByStore, m_assetDict);
        }

        protected void FillMiddleLowSlotGroup(ShipTemplateSlotGroupUIController slotCtrl, int itemConfigId)
        {
            ProjectXPlayerContext pxpc = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            LogicBlockItemStoreClient itemStoreClient = pxpc.GetLBItemStore() as LogicBlockItemStoreClient;
            FakeLBStoreItem item = new FakeLBStoreItem(StoreItemType.StoreItemType_Equip, itemConfigId, false, false);
            int itemCount = itemStoreClient.GetMSStoreItemCountById(StoreItemType.StoreItemType_Equip, itemConfigId);
            int itemMyOwnCount = GetEquipedItemCount(item);
            item.SetItemCount(itemCount + itemMyOwnCount);
            int itemNeedCount = GetTotalNeedItemCount(item);
            bool weaponIsNeedByStore = CheckIsNeedByItemFromMall(item, itemNeedCount);
            // Middle and low slots carry no ammo, so the ammo arguments are null, zeros and false.
            slotCtrl.UpdateShipTemplateSlotGroup(item,
                1, itemNeedCount, weaponIsNeedByStore,
                null, 0, 0, false, m_assetDict);
        }

        /// <summary>
        /// True only when available &lt; needed and the bind-money price of the shortfall is
        /// exactly 0. For example, need 4 with 1 available prices a shortfall of 3. In every other
        /// case the result is false.
        /// </summary>
        protected bool CheckIsNeedByItemFromMall(FakeLBStoreItem item, int totalNeedCount)
        {
            bool result = false;
            if (item.GetItemCount() < totalNeedCount)
            {
                int modCount = totalNeedCount - item.GetItemCount();
                float bindMoneyPrice = LBStoreItem.CalcBindMoneyBuyPrice(item.GetConfgId(), item.GetItemType(), modCount);
                if (bindMoneyPrice == 0)
                {
                    result = true;
                }
            }
            return result;
        }

        protected int GetEquipedItemCount(FakeLBStoreItem item)
        {
            // Returns the count of the first entry with matching type and config id. Later
            // duplicates are ignored.
            foreach (var owned in m_equipedItemInShip)
            {
                if (item.GetItemType() == owned.GetItemType() && item.GetConfgId() == owned.GetConfgId())
                {
                    return owned.GetItemCount();
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the same first-match rule as GetEquipedItemCount, but over the template's need
        /// list.
        /// </summary>
        protected int GetTotalNeedItemCount(FakeLBStoreItem item)
        {
            foreach (var needed in m_needItemInTemplete)
            {
                if (item.GetItemType() == needed.GetItemType() && item.GetConfgId() == needed.GetConfgId())
                {
                    return needed.GetItemCount();
                }
            }
            return 0;
        }

        /// <summary>
        /// Only the length changes. Kept controllers are reused in place and refilled by the
        /// caller, and removals always come from the tail.
        /// </summary>
        protected void PrepareSlotGroupCtrlList(List<ShipTemplateSlotGroupUIController> ctrlList, int needCount, Transform ctrlRoot)
        {
            if (ctrlList.Count < needCount)
            {
                // 有可能要增
                for (int i = needCount - ctrlList.Count; i > 0; i--)
                {
                    // Passing false to SetParent keeps the prefab's local layout under the group
                    // root instead of its world position.
                    var go = EasyPool.GetObjectFromPool(PoolName);
                    go.SetActive(true);
                    go.transform.SetParent(ctrlRoot, false);
                    var ctrl = go.GetComponent<ShipTemplateSlotGroupUIController>();
                    // Each added controller forwards its clicks to this class until it is returned
                    // to the pool.
                    ctrl.EventOnItemClick += OnItemClick;
                    ctrl.EventOnItemBuyClick += OnItemBuyClick;
                    ctrlList.Add(ctrl);
                }
            }
            else if (ctrlList.Count > needCount)
            {
                // 有可能要减
                for (int i = ctrlList.Count - needCount; i > 0; i--)
                {
                    // The last controller goes first. It is unsubscribed so a reused pool object
                    // does not keep forwarding clicks here.
                    var removedCtrl = ctrlList[ctrlList.Count - 1];
                    EasyPool.ReturnObjectToPool(removedCtrl.gameObject, true);
                    removedCtrl.EventOnItemClick -= OnItemClick;
                    removedCtrl.EventOnItemBuyClick -= OnItemBuyClick;
                    ctrlList.Remove(removedCtrl);
                }
            }
        }

        protected void OnPoolObjectCreated(string poolName, GameObject go)
        {
            // Runs controller creation on each new pool object before PrepareSlotGroupCtrlList
            // reads its ShipTemplateSlotGroupUIController component.
            PrefabControllerCreater.CreateAllControllers(go);
        }

        void OnItemClick(UIControllerBase ctrl, ShipEquipSlotType slotType, int index)
        {
            // The click is re-raised unchanged, and only when there is a subscriber.
            if (EventOnItemClick != null)
            {
                EventOnItemClick(ctrl, slotType, index);
            }
        }

        void OnItemBuyClick(UIControllerBase ctrl, NpcShopItemType shopType, int index)
        {
            // Passes the shop type and index through as received from the slot controller.
            if (EventOnItemBuyClick != null)
            {
                EventOnItemBuyClick(ctrl, shopType, index);
            }
        }

    }
}

/*
 * Handles the server's replies to hangar ship requests: renaming a ship, fitting and removing
 * weapon equipment, reloading and setting ammo, moving items between the main store and a ship's
 * store, removing store items, and leaving the space station. Each handler logs the message first.
 * When Result is 0, it finds the ship by hangar index through GetLBShipHangars and repeats the
 * server's change on the local logic-block state, using the indices and instance ids carried in
 * the ack. Then it raises the matching OnClient event so listeners can refresh. On a nonzero
 * Result or a failed lookup, the handler logs an error and still raises the event, usually with a
 * false, zero or null payload. On every path that returns normally, each handler raises its event
 * exactly once.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using EllaLio.Utils;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient,
        IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider,
        ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Only a zero Result changes local state. The new name is written into the hangar before
        /// listeners are notified, so a listener that reads the ship name gets the new one. On
        /// failure the local name is left unchanged and listeners receive the nonzero Result.
        /// </summary>
        protected void OnHangarShipChangeNameAck(HangarShipChangeNameAck msg)
        {
            Debug.Log($"OnHangarShipChangeNameAck ret {msg.Result}");
            if (msg.Result != 0)
            {
                Debug.LogError($"OnHangarShipChangeNameAck error : msg.Result == {msg.Result}");
            }
            else
            {
                GetLBShipHangars().UpdateShipNameDirectly(msg.HangarShipIndex, msg.NewShipName);
                OnClientHangarShipChangeNameAck?.Invoke(msg.Result);
                return;
            }
            OnClientHangarShipChangeNameAck?.Invoke(msg.Result);
        }

        /// <summary>
        /// Finds the ship, then the slot group named by slot type and slot index, then the source
        /// item in the main item store. If any of these lookups returns null, it logs and falls
        /// through to the final event with modifyWeapon false. Otherwise it fits the item, first
        /// removing whatever the ack says was displaced. Listeners receive ErrorCode, not Result,
        /// together with whether the weapon data changed.
        /// </summary>
        protected void OnHangarShipAddWeaponEquip2SlotAck(HangarShipAddWeaponEquip2SlotAck msg)
        {
            Debug.Log(
                $"OnHangarShipAddWeaponEquip2SlotAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex} EquipSlotType:{(ShipEquipSlotType) msg.EquipSlotType} EquipSlotIndex:{msg.EquipSlotIndex}");
            Debug.Log(
                $"OnHangarShipAddWeaponEquip2SlotAck ret {msg.Result} SrcStoreItemIndex:{msg.SrcStoreItemIndex} DestStoreItemIndex:{msg.DestStoreItemIndex} DestStoreItemInstanceId:{msg.DestStoreItemInstanceId}");
            if (msg.Result != 0)
            {
                Debug.LogError(
                    $"OnHangarShipAddWeaponEquip2SlotAck error : msg.Result == {msg.Result} errorCode={msg.ErrorCode}");
            }
            else
            {
                // The `as` cast yields null both when no ship sits at that hangar index and when
                // the ship is not a client ship; both cases go to the error branch.
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError($"OnHangarShipAddWeaponEquip2SlotAck error : lbPlayerShip == null");
                else
                {
                    LBStaticWeaponEquipSlotGroup weaponSlotGroup = null;
                    // Maps the slot type to a group getter. For example, Middle with
                    // EquipSlotIndex 2 calls GetMiddleSlotGroup(2). A slot type outside the three
                    // cases leaves weaponSlotGroup null, which is reported just below.
                    switch ((ShipEquipSlotType) msg.EquipSlotType)
                    {
                        case ShipEquipSlotType.ShipEquipSlotType_High:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetHighSlotGroup(msg.EquipSlotIndex);
                            break;
                        case ShipEquipSlotType.ShipEquipSlotType_Middle:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetMiddleSlotGroup(msg.EquipSlotIndex);
                            break;
                        case ShipEquipSlotType.ShipEquipSlotType_Low:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetLowSlotGroup(msg.EquipSlotIndex);
                            break;
                        default:
                            break;
                    }

                    if (weaponSlotGroup == null)
                        Debug.LogError($"OnHangarShipAddWeaponEquip2SlotAck error : weaponSlotGroup == null");
                    else
                    {
                        var lbSrcItem = GetLBItemStore().GetItemByIndex(msg.SrcStoreItemIndex);
                        if (lbSrcItem == null)
                            Debug.LogError($"OnHangarShipAddWeaponEquip2SlotAck error : lbSrcItem == null");
                        else
                        {
                            // This client-side setup component mirrors the fitting on the local
                            // ship. Both branches below call it, so its type must match the cast
                            // for the fitting to be applied.
                            var weaponEquipSetup =
                                lbPlayerShip.GetLBWeaponEquipSetup() as
                                    LogicBlockShipCompWeaponEquipSetupClient4PlayerShip;
                            var modifyWeapon = false;
                            // A RemoveWeaponEquipStoreItemIndex of -1 means nothing was displaced.
                            // The item is set straight into the group with no ammo to hand back,
                            // and modifyWeapon turns true only when the last out parameter comes
                            // back as 1.
                            if (msg.RemoveWeaponEquipStoreItemIndex == -1)
                            {
                                weaponEquipSetup.SetItem2SlotGroup(weaponSlotGroup, lbSrcItem, new SimpleItemInfo(),
                                    null, msg.DestStoreItemIndex, msg.DestStoreItemInstanceId,
                                    out var tmpRemoveItem, out var retModifyEquip);
                                if (retModifyEquip == 1) modifyWeapon = true; //武器信息修改
                            }
                            else
                            {
                                // Ammo to return is described only when RemoveAmmoInfo exists and
                                // has a nonzero ConfigId. Otherwise null is passed on, so the
                                // setup treats the removal as having no ammo attached.
                                AmmoStoreItemInfo removeAmmoStoreItemInfo = null;
                                if (msg.RemoveAmmoInfo != null && msg.RemoveAmmoInfo.ConfigId != 0)
                                {
                                    removeAmmoStoreItemInfo = new AmmoStoreItemInfo();
                                    removeAmmoStoreItemInfo.m_ammoConfigId = msg.RemoveAmmoInfo.ConfigId;
                                    removeAmmoStoreItemInfo.m_ammoCount = msg.RemoveAmmoInfo.Count;
                                    removeAmmoStoreItemInfo.m_ammoType = (StoreItemType) msg.RemoveAmmoInfo.ItemType;
                                    removeAmmoStoreItemInfo.m_index = msg.RemoveAmmoInfo.Index;
                                    removeAmmoStoreItemInfo.m_instanceId = msg.RemoveAmmoInfo.InstanceId;
                                }

                                // Starts at 0, so when no new item is added, the check after the
                                // add leaves modifyWeapon as the removal set it.
                                var retSetNewItem = 0;
                                // 需要先脱掉老的武器设备信息
                                weaponEquipSetup.RemoveItemFromSlotGroup(weaponSlotGroup,
                                    msg.RemoveWeaponEquipStoreItemIndex, msg.RemoveWeaponEquipStoreItemInstanceId,
                                    removeAmmoStoreItemInfo, out var removeItem);
                                // The removal alone counts as a change to the weapon, so this
                                // branch always reports true, whatever the add returns.
                                modifyWeapon = true;
                                // 再挂新的武器设备信息
                                if (msg.AddWeaponEquipCount != 0)
                                {
                                    // The new item is fitted only when the ack reports a nonzero
                                    // add count. The same returned-ammo info is passed again, and
                                    // the removeItem output from the removal is overwritten here.
                                    weaponEquipSetup.SetItem2SlotGroup(weaponSlotGroup, lbSrcItem,
                                        new SimpleItemInfo(), removeAmmoStoreItemInfo, msg.DestStoreItemIndex,
                                        msg.DestStoreItemInstanceId, out removeItem, out retSetNewItem);
                                }

                                if (retSetNewItem == 1) //武器信息修改
                                    modifyWeapon = true;
                            }

                            // Success path: return here so the failure event at the end of the
                            // method is not raised a second time.
                            OnClientHangarShipAddWeaponEquip2SlotAck?.Invoke(msg.ErrorCode, modifyWeapon);
                            return;
                        }
                    }
                }
            }

            // Reached from every failed check above, so listeners learn that nothing was fitted
            // locally.
            OnClientHangarShipAddWeaponEquip2SlotAck?.Invoke(msg.ErrorCode, false);
        }

        /// <summary>
        /// Same lookup chain as the fitting handler: ship, then slot group by type and index. On
        /// success it only removes the item and reports modifyWeapon true. Unlike the fitting
        /// handler, listeners receive Result here, not ErrorCode.
        /// </summary>
        protected void OnHangarShipRemoveWeaponEquip2SlotAck(HangarShipRemoveWeaponEquip2SlotAck msg)
        {
            Debug.Log(
                $"OnHangarShipRemoveWeaponEquip2SlotAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex} EquipSlotType:{(ShipEquipSlotType) msg.EquipSlotType} EquipSlotIndex:{msg.EquipSlotIndex}");
            if (msg.Result != 0)
            {
                Debug.LogError(
                    $"OnHangarShipRemoveWeaponEquip2SlotAck error : msg.Result == {msg.Result}");
            }
            else
            {
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError(
                        $"OnHangarShipRemoveWeaponEquip2SlotAck error : lbPlayerShip == null");
                else
                {
                    LBStaticWeaponEquipSlotGroup weaponSlotGroup = null;
                    switch ((ShipEquipSlotType) msg.EquipSlotType)
                    {
                        case ShipEquipSlotType.ShipEquipSlotType_High:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetHighSlotGroup(msg.EquipSlotIndex);
                            break;
                        case ShipEquipSlotType.ShipEquipSlotType_Middle:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetMiddleSlotGroup(msg.EquipSlotIndex);
                            break;
                        case ShipEquipSlotType.ShipEquipSlotType_Low:
                            weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetLowSlotGroup(msg.EquipSlotIndex);
                            break;
                        default:
                            break;
                    }

                    if (weaponSlotGroup == null)
                        Debug.LogError(
                            $"OnHangarShipRemoveWeaponEquip2SlotAck error : weaponSlotGroup == null");
                    else
                    {
                        // A successful removal always counts as a weapon change, so there is no
                        // result code to inspect.
                        var modifyWeapon = true;
                        // 需要先脱掉老的武器设备信息
                        var weaponEquipSetup =
                            lbPlayerShip.GetLBWeaponEquipSetup() as
                                LogicBlockShipCompWeaponEquipSetupClient4PlayerShip;
                        // Ammo info is built only for a present RemoveAmmoInfo with a nonzero
                        // ConfigId, the same rule the fitting handler uses.
                        AmmoStoreItemInfo removeAmmoStoreItemInfo = null;
                        if (msg.RemoveAmmoInfo != null && msg.RemoveAmmoInfo.ConfigId != 0)
                        {
                            removeAmmoStoreItemInfo = new AmmoStoreItemInfo();
                            removeAmmoStoreItemInfo.m_ammoConfigId = msg.RemoveAmmoInfo.ConfigId;
                            removeAmmoStoreItemInfo.m_ammoCount = msg.RemoveAmmoInfo.Count;
                            removeAmmoStoreItemInfo.m_ammoType = (StoreItemType) msg.RemoveAmmoInfo.ItemType;
                            removeAmmoStoreItemInfo.m_index = msg.RemoveAmmoInfo.Index;
                            removeAmmoStoreItemInfo.m_instanceId = msg.RemoveAmmoInfo.InstanceId;
                        }

                        // The item is identified by both its store index and its instance id from
                        // the ack, so the local removal targets the same item the server removed.
                        weaponEquipSetup.RemoveItemFromSlotGroup(weaponSlotGroup,
                            msg.RemoveWeaponEquipStoreItemIndex, msg.RemoveWeaponEquipStoreItemInstanceId,
                            removeAmmoStoreItemInfo, out var removeItem);
                        OnClientHangarShipRemoveWeaponEquip2SlotAck?.Invoke(msg.Result, modifyWeapon);
                        return;
                    }
                }
            }

            // Any failed lookup or nonzero Result ends here with modifyWeapon false.
            OnClientHangarShipRemoveWeaponEquip2SlotAck?.Invoke(msg.Result, false);
        }

        /// <summary>
        /// Reloads one weapon group from a main-store ammo item. Only high slot groups are looked
        /// up, so EquipSlotIndex is read as a high-slot index. On success listeners get the
        /// server's AmmoCount; on failure they get 0.
        /// </summary>
        protected void OnHangarShipReloadAmmoAck(HangarShipReloadAmmoAck msg)
        {
            Debug.Log(
                $"OnHangarShipReloadAmmoAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex} EquipSlotIndex{msg.EquipSlotIndex} AmmoCount:{msg.AmmoCount}");
            if (msg.Result != 0)
                Debug.LogError($"OnHangarShipReloadAmmoAck error : msg.Result == {msg.Result}");
            else
            {
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError($"OnHangarShipReloadAmmoAck error : lbPlayerShip == null");
                else
                {
                    var weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetHighSlotGroup(msg.EquipSlotIndex);
                    if (weaponSlotGroup == null)
                        Debug.LogError($"OnHangarShipReloadAmmoAck error : weaponSlotGroup == null");
                    else
                    {
                        var weaponComp =
                            lbPlayerShip.GetLBWeaponAmmoSetup() as
                                LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient;
                        // The ammo source is the main-store item at StoreIndex from the ack. This
                        // lookup result is passed on without a null check of its own.
                        var lbSrcItem = GetLBItemStore().GetItemByIndex(msg.StoreIndex);
                        AmmoStoreItemInfo removeAmmoStoreItemInfo = null;
                        if (msg.RemoveAmmoInfo != null && msg.RemoveAmmoInfo.ConfigId != 0)
                        {
                            removeAmmoStoreItemInfo = new AmmoStoreItemInfo();
                            removeAmmoStoreItemInfo.m_ammoConfigId = msg.RemoveAmmoInfo.ConfigId;
                            removeAmmoStoreItemInfo.m_ammoCount = msg.RemoveAmmoInfo.Count;
                            removeAmmoStoreItemInfo.m_ammoType = (StoreItemType) msg.RemoveAmmoInfo.ItemType;
                            removeAmmoStoreItemInfo.m_index = msg.RemoveAmmoInfo.Index;
                            removeAmmoStoreItemInfo.m_instanceId = msg.RemoveAmmoInfo.InstanceId;
                        }

                        // The reload is told the exact count the server applied, together with any
                        // ammo returned from the group, so the local group ends with the server's
                        // amount.
                        weaponComp.ReloadAmmoFromMSStore(weaponSlotGroup, lbSrcItem, removeAmmoStoreItemInfo,
                            msg.AmmoCount, out var ret);
                        OnClientHangarShipReloadAmmoAck?.Invoke(msg.Result, msg.AmmoCount);
                        return;
                    }
                }
            }

            OnClientHangarShipReloadAmmoAck?.Invoke(msg.Result, 0);
        }

        /// <summary>
        /// Reloads every weapon group on the ship locally. The result lists the listener receives
        /// come from the server's AmmoCountList, not from the local call, and a failure passes null
        /// instead of a list.
        /// </summary>
        protected void OnAutoReloadAmmoAck(AutoReloadAmmoAck msg)
        {
            Debug.Log($"OnAutoReloadAmmoAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex}");
            if (msg.Result != 0)
                Debug.LogError($"OnAutoReloadAmmoAck error : msg.Result == {msg.Result}");
            else
            {
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError($"OnHangarShipReloadAmmoAck error : lbPlayerShip == null");
                else
                {
                    var weaponComp =
                        lbPlayerShip.GetLBWeaponAmmoSetup() as
                            LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient;
                    // True only when the ship's basic context reports the InHangar state; every
                    // other state passes false to the reload.
                    var isShipInHangar = false;
                    if (ShipState.InHangar == lbPlayerShip.GetLBStaticBasicCtx().GetShipState())
                        isShipInHangar = true;
                    var retRemoveAmmoItemCount = 0;
                    // The reload fills this list and the count below with what it consumed from
                    // the store. Neither is forwarded to listeners.
                    var retRemoveAmmoStoreItemIndexList = new List<int>();
                    weaponComp.AutoReloadAmmoForAllWeaponGroups(isShipInHangar, msg.ChangeAmmoAllowable,
                        retRemoveAmmoStoreItemIndexList, out retRemoveAmmoItemCount);
                    OnClientAutoReloadAmmoAck?.Invoke(msg.Result, msg.AmmoCountList);
                    return;
                }
            }

            OnClientAutoReloadAmmoAck?.Invoke(msg.Result, null);
        }

        /// <summary>
        /// Buys ammo for one high-slot weapon group with bind money and loads it. The cost and ammo
        /// are worked out locally from the group, the cost is taken from the character's bind
        /// money, and then the ammo is loaded. A false from the reload logs an error and falls
        /// through to the event with a count of 0.
        /// </summary>
        protected void OnHangarShipBindMoneyBuyAmmoAndRoloadAck(HangarShipBindMoneyBuyAmmoAndRoloadAck msg)
        {
            Debug.Log(
                $"OnHangarShipBindMoneyBuyAmmoAndRoloadAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex} EquipSlotIndex:{msg.EquipSlotIndex} AmmoCount:{msg.AmmoCount}");
            if (msg.Result != 0)
                Debug.LogError(
                    $"OnHangarShipBindMoneyBuyAmmoAndRoloadAck error : msg.Result == {msg.Result}");
            else
            {
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError(
                        $"OnHangarShipBindMoneyBuyAmmoAndRoloadAck error : lbPlayerShip == null");
                else
                {
                    var weaponSlotGroup = lbPlayerShip.GetLBWeaponEquip().GetHighSlotGroup(msg.EquipSlotIndex);
                    if (weaponSlotGroup == null)
                        Debug.LogError(
                            $"OnHangarShipBindMoneyBuyAmmoAndRoloadAck error : weaponSlotGroup == null");
                    else
                    {
                        var weaponComp =
                            lbPlayerShip.GetLBWeaponAmmoSetup() as
                                LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient;
                        // The equip-setup environment provides the local check that yields both
                        // the ammo to load and its bind-money cost for this group.
                        var env = lbPlayerShip.GetLBWeaponEquipSetupEnv();
                        AmmoStoreItemInfo removeAmmoStoreItemInfo = null;
                        if (msg.RemoveAmmoInfo != null && msg.RemoveAmmoInfo.ConfigId != 0)
                        {
                            removeAmmoStoreItemInfo = new AmmoStoreItemInfo();
                            removeAmmoStoreItemInfo.m_ammoConfigId = msg.RemoveAmmoInfo.ConfigId;
                            removeAmmoStoreItemInfo.m_ammoCount = msg.RemoveAmmoInfo.Count;
                            removeAmmoStoreItemInfo.m_ammoType = (StoreItemType) msg.RemoveAmmoInfo.ItemType;
                            removeAmmoStoreItemInfo.m_index = msg.RemoveAmmoInfo.Index;
                            removeAmmoStoreItemInfo.m_instanceId = msg.RemoveAmmoInfo.InstanceId;
                        }

                        // Runs before the money change because it produces the cost. Its return
                        // value is not consulted before the deduction.
                        var ret = env.CheckReloadAmmoUseBindMoney(weaponSlotGroup, out var ammoInfo, out var cost);
                        // Negating the cost as a long turns it into a deduction; a cost of 250
                        // becomes a change of -250. The deduction happens before the reload, so it
                        // is applied whether or not the reload below succeeds.
                        GetLBCharacter().ModifyBindMoney(-1L * cost, OperatieLogMoneyChangeType.None, null);
                        var retReload = weaponComp.ReloadAmmoFromAmmoInfo(weaponSlotGroup, removeAmmoStoreItemInfo,
                            ammoInfo);
                        if (!retReload)
                            Debug.LogError(
                                $"OnHangarShipBindMoneyBuyAmmoAndRoloadAck error : weaponComp.BuyAndReloadAmmoUseBindMoney failed");
                        else
                        {
                            // The success event carries the slot index and the server's AmmoCount;
                            // the failure event reuses the slot index with a count of 0.
                            OnClientHangarShipBindMoneyBuyAmmoAndRoloadAck?.Invoke(msg.Result, msg.EquipSlotIndex,
                                msg.AmmoCount);
                            return;
                        }
                    }
                }
            }

            OnClientHangarShipBindMoneyBuyAmmoAndRoloadAck?.Invoke(msg.Result, msg.EquipSlotIndex, 0);
        }

        /// <summary>
        /// Sets the ammo count of several high-slot weapon groups from one ack. Entries in
        /// SetAmmoReqInfoList and RemoveAmmoInfoList are paired by position. Unlike the other
        /// handlers, this one raises its event once at the end with Result, whether the local
        /// update fully succeeded, partly succeeded or was skipped.
        /// </summary>
        protected void OnHangarShipSetAmmoAck(HangarShipSetAmmoAck msg)
        {
            Debug.Log($"OnHangarShipSetAmmoAck ret {msg.Result} HangarShipIndex:{msg.HangarShipIndex} ");
            // Every requested entry is logged before Result is checked, so the log shows what was
            // asked for even when the server refused.
            foreach (var setAmmoInfo in msg.SetAmmoReqInfoList)
                Debug.Log(
                    $"SetAmmoReqInfoList EquipSlotIndex:{setAmmoInfo.EquipSlotIndex} AmmoCount:{setAmmoInfo.AmmoCount}");
            if (msg.Result != 0)
                Debug.LogError($"OnHangarShipSetAmmoAck error : msg.Result == {msg.Result}");
            else
            {
                var lbPlayerShip =
                    GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex) as
                        LBStaticPlayerShipClient;
                if (lbPlayerShip == null)
                    Debug.LogError($"OnHangarShipSetAmmoAck error : lbPlayerShip == null");
                else
                {
                    // Passed to every reset below. It is true only when the ship is in the hangar.
                    var isShipInHangar = EllaLio.ProjectX.Common.ShipState.InHangar ==
                                         lbPlayerShip.GetLBStaticBasicCtx().GetShipState();
                    var weaponComp =
                        lbPlayerShip.GetLBWeaponAmmoSetup() as
                            LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient;
                    for (var i = 0; i < msg.SetAmmoReqInfoList.Count; i++)
                    {
                        var setInfo = msg.SetAmmoReqInfoList[i];
                        // The removal list is read at the same position as the request. It
                        // therefore needs at least as many entries as SetAmmoReqInfoList, or
                        // indexing past its end throws.
                        var removeInfo = msg.RemoveAmmoInfoList[i];
                        var weaponGroup = lbPlayerShip.GetLBWeaponEquip().GetHighSlotGroup(setInfo.EquipSlotIndex);
                        // A missing group skips only this entry; the loop goes on to the next one.
                        if (weaponGroup == null)
                            Debug.LogError(string.Format("OnHangarShipSetAmmoAck error : get HightSlotGroup error for slotIndex {0}", setInfo.EquipSlotIndex));
                        else
                        {
                            // Unlike the other handlers, this builds the returned-ammo info even
                            // when ConfigId is 0, so the reset always receives a non-null object.
                            var ammoStoreItemInfo = new AmmoStoreItemInfo
                            {
                                m_ammoConfigId = removeInfo.ConfigId,
                                m_ammoType = (StoreItemType) removeInfo.ItemType,
                                m_ammoCount = removeInfo.Count,
                                m_index = removeInfo.Index,
                                m_instanceId = removeInfo.InstanceId
                            };
                            // Resets the group to the server's AmmoCount rather than adding to it.
                            // For example, a group holding 40 with AmmoCount 25 ends at 25.
                            weaponComp.ResetWeaponGroupAmmoCount(weaponGroup, setInfo.AmmoCount, isShipInHangar,
                                ammoStoreItemInfo);
                        }
                    }
                }
            }

            OnClientHangarShipSetAmmoAck?.Invoke(msg.Result);
        }

        /// <summary>
        /// No local state changes here. The Result is logged and passed to listeners.
        /// </summary>
        protected void OnSpaceStationLeaveForCelestialAck(SpaceStationLeaveForCelestialAck msg)
        {
            Debug.Log($"OnSpaceStationLeaveForCelestialAck ret {msg.Result} ");
            if (msg.Result != 0)
                Debug.LogError($"OnSpaceStationLeaveForCelestialAck error : msg.Result == {msg.Result}");
            OnClientSpaceStationLeaveForCelestialAck?.Invoke(msg.Result);
        }

        /// <summary>
        /// The signal is removed locally on success, and also when Result is -817. Any other
        /// nonzero Result leaves the local signal in place. Listeners receive the Result in every
        /// case.
        /// </summary>
        protected void OnSpaceStationLeaveForPVPSignalAck(SpaceStationLeaveForPVPSignalAck msg)
        {
            Debug.Log(
                $"OnSpaceStationLeaveForSignalAck ret {msg.Result} SignalInstanceId:{msg.SignalInstanceId}");
            if (msg.Result != 0)
            {
                Debug.LogError($"OnSpaceStationLeaveForSignalAck error : msg.Result == {msg.Result}");
                if (msg.Result == -817)
                    m_lbSignal.RemoveSignalByInstanceId(msg.SignalInstanceId);
            }
            else
                m_lbSignal.RemoveSignalByInstanceId(msg.SignalInstanceId);

            OnClientSpaceStationLeaveForPVPSignalAck?.Invoke(msg.Result);
        }

        /// <summary>
        /// Only logs and forwards the Result. The signal instance id is logged but no local signal
        /// is removed.
        /// </summary>
        protected void OnSpaceStationLeaveForRescueAck(SpaceStationLeaveForPVPInvadeRescueAck msg)
        {
            Debug.Log(
                $"OnSpaceStationLeaveForRescueAck ret {msg.Result} SignalInstanceId:{msg.SignalInstanceId}");
            if (msg.Result != 0)
                Debug.LogError($"OnSpaceStationLeaveForRescueAck error : msg.Result == {msg.Result}");
            OnClientSpaceStationLeaveForRescueAck?.Invoke(msg.Result);
        }

        /// <summary>
        /// Moves StoreItemCount of the main-store item at StoreItemIndex into the ship's store, at
        /// the destination index and instance id the server chose. It reads the global player
        /// context from GameManager instead of this instance. Listeners learn whether the ship
        /// store changed, which is false whenever Result is nonzero.
        /// </summary>
        protected void OnHangarShipTransformSingleItemFromMSStoreAck(
            HangarShipTransformSingleItemFromMSStoreAck msg)
        {
            Debug.Log(
                $"OnHangarShipTransformSingleItemFromMSStoreAck msg.Result == {msg.Result} HangarShipIndex == {msg.HangarShipIndex}");
            var retModifyShipItem = false;
            if (msg.Result == 0)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;
                var lbItemCur = lbItemStore.GetItemByIndex(msg.StoreItemIndex);
                var lbPlayerShip = playerContext.GetLBShipHangars()
                    .GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var shipItemStore = lbPlayerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                LBShipStoreItemClient tmpRemoveItem = null;
                // The out flag set by the move is what listeners receive; tmpRemoveItem is not
                // used after the call.
                shipItemStore.TransformItemFromMSStore2Ship(lbItemCur, msg.StoreItemCount,
                    msg.DestStoreItemIndex,
                    msg.DestStoreItemInstanceId, out tmpRemoveItem, out retModifyShipItem);
            }

            OnClientHangarShipTransformSingleItemFromMSStoreAck?.Invoke(msg.Result, retModifyShipItem);
        }

        /// <summary>
        /// The reverse of the previous handler: moves StoreItemCount of the ship-store item at
        /// StoreItemIndex into the main store, at the destination index and instance id from the
        /// ack. The event carries Result and whether the ship store changed.
        /// </summary>
        protected void OnHangarShipTransformSingleItemToMSStoreAck(HangarShipTransformSingleItemToMSStoreAck msg)
        {
            Debug.Log(
                $"OnHangarShipTransformSingleItemToMSStoreAck msg.Result == {msg.Result} HangarShipIndex == {msg.HangarShipIndex}");
            var retModifyShipItem = false;
            if (msg.Result == 0)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbPlayerShip = playerContext.GetLBShipHangars()
                    .GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var shipItemStore = lbPlayerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                // The ship-store lookup is cast to the client item type before it is handed to the
                // transfer.
                var shipItemCur =
                    shipItemStore.GetShipStoreItemByStoreIndex(msg.StoreItemIndex) as LBShipStoreItemClient;
                LBStoreItem tmpRemoveItem = null;
                shipItemStore.TransformItemFromShip2MSStore(shipItemCur, msg.StoreItemCount,
                    msg.DestStoreItemIndex,
                    msg.DestStoreItemInstanceId, out tmpRemoveItem, out retModifyShipItem);
            }

            OnClientHangarShipTransformSingleItemToMSStoreAck?.Invoke(msg.Result, retModifyShipItem);
        }

        /// <summary>
        /// Removes StoreItemCount units of the main-store item at StoreItemIndex, but only when
        /// Result is 0. The event is raised with Result in both cases.
        /// </summary>
        protected void OnStoreItemSingleRemoveAck(StoreItemSingleRemoveAck msg)
        {
            Debug.Log(
                $"OnStoreItemSingleRemoveAck msg.Result == {msg.Result} StoreItemIndex == {msg.StoreItemIndex} StoreItemCount == {msg.StoreItemCount}");
            if (msg.Result == 0)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbItemStore = playerContext.GetLBItemStore() as LogicBlockItemStoreClient;
                var itemChangeNum = 0;
                // Writes the number of items actually changed into itemChangeNum, which is not
                // forwarded to listeners.
                lbItemStore.RemoveMSStoreItemByIndex(msg.StoreItemIndex, msg.StoreItemCount, out itemChangeNum,
                    OperateLogItemChangeType.None, null);
            }

            OnClientStoreItemSingleRemoveAck?.Invoke(msg.Result);
        }
    }
}

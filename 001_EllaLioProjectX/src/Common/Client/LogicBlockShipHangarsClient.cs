/*
 * Keeps the client hangar list in step with ship unpack, pack, renew and destroy-state events.
 * Unpack, pack and renew change m_shipHangarList, m_hangarListDC and m_shipHangarCurrUsedSlotCount
 * together and stamp LastShipHangerListUpdateTime with the player context's server time. Unpacking
 * suspends a packed store item into an unpacked one and builds a ship from it. Packing first
 * unloads cargo and equipment into the store, then resumes the ship's item and frees the slot.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class LogicBlockShipHangarsClient : LogicBlockShipHangarsBase
    {
        public override bool Initialize(ILBPlayerContext playerCtx)
        {
            var ret = base.Initialize(playerCtx);

            //放在Initialize以后,避免数据没拿到情况下此时间起始时间
            LastShipHangerListUpdateTime = playerCtx.GetCurrServerTime();

            return ret;
        }

        /// <summary>
        /// The used-slot count is incremented unconditionally, so hangarIndex is expected to be
        /// empty. Always returns true.
        /// </summary>
        public bool UnpackShipFromItemStore(ulong shipPackedItemInsId, int hangarIndex, ulong shipUnpackedItemInsId, int unpackedItemIndex)
        {
            var shipPackedItem = m_lbItemStore.GetItemByInstanceId(shipPackedItemInsId);
            LBStoreItem shipUnpackedItem;
            // One packed item is suspended into the unpacked item at unpackedItemIndex with the
            // given instance id. The hangar data container then keys the ship by that unpacked
            // item's store index.
            m_lbItemStore.SuspendItem(shipPackedItem, 1, ItemSuspendReason.UnpackedShip, 
                unpackedItemIndex, shipUnpackedItemInsId, out shipUnpackedItem);

            var shipDataContainer = m_hangarListDC.SetShip(shipUnpackedItem.GetStoreItemIndex(),
                shipUnpackedItem.GetConfigInfo<ConfigDataSpaceShipInfo>(), hangarIndex);
               var newLBShip = CreateLBStaticPlayerShip(shipDataContainer,
                        m_playerCtx,
                        hangarIndex);
            m_shipHangarList[hangarIndex] = newLBShip;
            ++m_shipHangarCurrUsedSlotCount;

            LastShipHangerListUpdateTime = m_playerCtx.GetCurrServerTime();

            return true;
        }

        protected override ILBStaticPlayerShip CreateLBStaticPlayerShip(IStaticPlayerShipDataContainer shipDC, ILBPlayerContext playerCtx, int hangarIndex)
        {
            return new LBStaticPlayerShipClient(shipDC, playerCtx, hangarIndex,
                        m_playerCtx.GetLBCharacter().GetStaticCaptain());
        }

        /// <summary>
        /// Rebuilds the ship object at hangarIndex from the data container. Used slots are
        /// recounted from the non-null entries rather than adjusted by one, so the count matches
        /// the list whatever its earlier state.
        /// </summary>
        public void RenewShipHangerInfo(int hangarIndex)
        {
            m_shipHangarList[hangarIndex] = CreateLBStaticPlayerShip(m_hangarListDC.GetShipDataContainer(hangarIndex),
                m_playerCtx,
                hangarIndex);

            LastShipHangerListUpdateTime = m_playerCtx.GetCurrServerTime();

            //Renew m_shipHangarCurrUsedSlotCount
            m_shipHangarCurrUsedSlotCount = 0;
            foreach (var shipLB in m_shipHangarList)
            {
                if (shipLB != null)
                {
                    ++m_shipHangarCurrUsedSlotCount;
                }
            }
        }

        /// <summary>
        /// The unload steps read m_shipHangarList[hangarIndex], so they must run before the slot is
        /// nulled. Always returns true, and toItem receives the resumed ship item.
        /// </summary>
        public bool PackShipToItemStore(int hangarIndex, int resumeStoreItemIndex, ulong resumeItemInsId, 
            List<StoreItemTransformInfo> resumedShipStoreItemInfoList, List<StoreItemTransformInfo> resumedShipEquipInfoList, 
            List<AmmoStoreItemInfo> itemStoreAmmoInfoList, out LBStoreItem toItem)
        {
            toItem = null;
            UnloadAllShipStoreItemsFromHangarShip(hangarIndex, resumedShipStoreItemInfoList);
            UnloadAllShipEquipsFromHangarShip(hangarIndex, resumedShipEquipInfoList, itemStoreAmmoInfoList);
            
            var shipLB = m_shipHangarList[hangarIndex];
            // The value is the ship's store item index and is looked up by index.
            var shipItemInstanceId = (shipLB.GetShipDataContainer() as IStaticPlayerShipDataContainer).GetShipStoreItemIndex();
            var resumeItem = m_lbItemStore.GetItemByIndex(shipItemInstanceId);
            m_lbItemStore.ResumeItem(resumeItem, 1, 
                resumeStoreItemIndex, resumeItemInsId, out toItem);

            m_hangarListDC.UnsetShip(hangarIndex);
            m_shipHangarList[hangarIndex] = null;
            --m_shipHangarCurrUsedSlotCount;

            LastShipHangerListUpdateTime = m_playerCtx.GetCurrServerTime();

            return true;
        }
        public DateTime LastShipHangerListUpdateTime;


        /// <summary>
        /// When the character stays with the mother ship, every hangar ship is returned. Otherwise
        /// only the ship whose instance id equals the character's current ship is returned, giving
        /// at most one entry, or none if nothing matches.
        /// </summary>
        public List<ILBStaticPlayerShip> GetShipList4Strike()
        {
            var shipSelected = new List<ILBStaticPlayerShip>();
            if (m_playerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                foreach (var ship in m_shipHangarList)
                {
                    if (ship == null)
                    {
                        continue;
                    }
                    shipSelected.Add(ship);
                }
            }
            else
            {
                foreach (var ship in m_shipHangarList)
                {
                    if (ship == null)
                    {
                        continue;
                    }
                    var shipDC = ship.GetShipDataContainer() as IStaticPlayerShipDataContainer;
                    if (shipDC.GetInstanceId() == m_playerCtx.GetLBCharacter().GetCurrShipInstanceId())
                    {
                        shipSelected.Add(ship);
                        break;
                    }
                }
            }
            return shipSelected;
        }

        protected void UnloadAllShipStoreItemsFromHangarShip(int hangarIndex, List<StoreItemTransformInfo> resumedItemInfoList)
        {
            var shipLB = m_shipHangarList[hangarIndex];
            var shipLBItemStore = shipLB.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            shipLBItemStore.TransformAllItemFromShip2MSStore(resumedItemInfoList);
        }

        protected void UnloadAllShipEquipsFromHangarShip(int hangarIndex, List<StoreItemTransformInfo> resumedItemInfoList, List<AmmoStoreItemInfo> ammoInfoList)
        {
            var shipLB = m_shipHangarList[hangarIndex];
            var shipLBWeaponEquipSetup = shipLB.GetLBWeaponEquipSetup() as LogicBlockShipCompWeaponEquipSetupClient4PlayerShip;
            shipLBWeaponEquipSetup.RemoveAllItemFromSlotGroup(resumedItemInfoList, ammoInfoList);
        }


        public override void DestoryAllShipEquip(ILBStaticPlayerShip playerShip)
        {
            var shipLBWeaponEquip = playerShip.GetLBWeaponEquip() as LogicBlockShipCompStaticWeaponEquipClient4PlayerShip;
            // OperateLogItemChangeType.DestroyShip is passed as the change type for every removed
            // equip.
            shipLBWeaponEquip.DestoryAllShipEquip(OperateLogItemChangeType.DestroyShip);
        }

        /// <summary>
        /// Ships that are not found, or are not the client ship type, are ignored. The upgrade
        /// destroy state removes the ship from its slot through DestoryShipImpl. Any other state
        /// keeps the ship, sets it back to InHangar and records the destroy state.
        /// </summary>
        public void ShipDestroyStateSyncNtf(ulong shipInstanceId, ShipDestroyState destroyState)
        {
            var checkShip = GetILBStaticPlayerShipByInstanceId(shipInstanceId, true) as LBStaticPlayerShipClient;
            if (checkShip != null)
            {
                if(destroyState == ShipDestroyState.ShipDestroyState_OnShipUpgrade)
                {
                    DestoryShipImpl(checkShip.GetHangarIndex());
                }
                else
                {
                    checkShip.GetLBStaticBasicCtx().UpdateShipState(ShipState.InHangar);
                    checkShip.GetLBStaticBasicCtx().UpdateShipDestroyState(destroyState);
                }

            }
        }

        /// <summary>
        /// Resolved from the player context on every access; it is null if the store is not the
        /// client type.
        /// </summary>
        protected LogicBlockItemStoreClient m_lbItemStore { get { return m_playerCtx.GetLBItemStore() as LogicBlockItemStoreClient; } }
    }
}

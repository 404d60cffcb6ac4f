/*
 * Client guild flagship component that keeps three things in step: the guild item store, the
 * hangar data containers reached through DC, and the per-hangar slot dictionary of static ship
 * objects. Unpacking suspends a packed ship item and places it in a hangar slot. Packing strips
 * the ship's equipment, resumes the item and clears the slot. Server hangar updates merge into the
 * containers by version and rebuild a slot list when the ship list changed, while fuel changes
 * move energy package items between the store and a ship.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Protocol;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GuildCompFlagShipClient : GuildCompFlagShipBase, IGuildCompFlagShipClient, IGuildCompFlagShipBase, IGuildFlagShipClient, IGuildFlagShipBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompFlagShipClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        /// <summary>
        /// One unit of the packed item is suspended first, because the hangar slot is filled from
        /// the suspended item's store index and config info. The new static ship then replaces
        /// whatever sat at hangarIndex in that hangar's slot list.
        /// </summary>
        public bool UnpackShipFromItemStore(ulong shipHangarInsId, ulong shipPackedItemInsId, int hangarIndex, ulong shipUnpackedItemInsId, int unpackedItemIndex, DateTime currTime)
        {
            IGuildItemStoreClient compItemStore = this.m_owner.GetCompItemStore() as IGuildItemStoreClient;
            LBStoreItem itemInfoByItemInsId = compItemStore.GetItemInfoByItemInsId(shipPackedItemInsId);
            LBStoreItem item = null;
            compItemStore.SuspendItem(itemInfoByItemInsId, 1, ItemSuspendReason.UnpackedShip, unpackedItemIndex, shipUnpackedItemInsId, out item);
            IGuildFlagShipHangarDataContainer flagShipHangarDSByInsId = this.DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
            IStaticFlagShipDataContainer shipDC = flagShipHangarDSByInsId.SetShip(item.GetStoreItemIndex(), item.GetConfigInfo<ConfigDataSpaceShipInfo>(), hangarIndex, currTime);
            ILBStaticFlagShip ship = this.CreateLBStaticPlayerShip(shipDC, hangarIndex);
            this.m_guildFlagShipHangarSlotListDict[shipHangarInsId][hangarIndex] = ship;
            return true;
        }

        public bool PackShipToItemStore(ulong shipHangarInsId, int hangarIndex, int resumeStoreItemIndex, ulong resumeItemInsId, List<StoreItemTransformInfo> resumedShipEquipInfoList, out LBStoreItem toItem)
        {
            toItem = null;
            // The driver is unregistered before any other step, so it stays unregistered even if a
            // later step returns false.
            base.UnregisterFlagShipDriver(shipHangarInsId, hangarIndex, null);
            ILBStaticFlagShip staticFlagShip = base.GetStaticFlagShip(shipHangarInsId, hangarIndex);
            LogicBlockShipCompWeaponEquipSetupClient4FlagShip lBWeaponEquipSetup = staticFlagShip.GetLBWeaponEquipSetup() as LogicBlockShipCompWeaponEquipSetupClient4FlagShip;
            // Equipment is removed into resumedShipEquipInfoList before the ship item is resumed;
            // returning false here leaves toItem null.
            if (!lBWeaponEquipSetup.RemoveAllItemFromSlotGroup(resumedShipEquipInfoList, null))
            {
                return false;
            }
            IGuildItemStoreClient compItemStore = this.m_owner.GetCompItemStore() as IGuildItemStoreClient;
            // The ship's store item is found through the store index recorded in its data
            // container, then one unit is resumed to the given index and instance id.
            int shipStoreItemIndex = (staticFlagShip.GetShipDataContainer() as IStaticFlagShipDataContainer).GetShipStoreItemIndex();
            LBStoreItem itemInfoByIndex = compItemStore.GetItemInfoByIndex(shipStoreItemIndex);
            if (!compItemStore.ResumeItem(itemInfoByIndex, 1, resumeStoreItemIndex, resumeItemInsId, out toItem))
            {
                return false;
            }
            IGuildFlagShipHangarDataContainer flagShipHangarDSByInsId = this.DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
            // The container slot and the dictionary entry are cleared only after both store steps
            // succeed.
            flagShipHangarDSByInsId.UnsetShip(hangarIndex);
            this.m_guildFlagShipHangarSlotListDict[shipHangarInsId][hangarIndex] = null;
            return true;
        }

        public void AddOrUpdateGuildFlagShipHangarInfo(ProGuildFlagShipHangarDetailInfo proShipHangarDetailInfo, string hangarLocker)
        {
            // A hangar with the same instance id updates its basic info and ship list only where
            // the version differs, and only a ship-list change triggers a rebuild. Without such a
            // hangar, one in the same solar system is reused and fully overwritten; otherwise a
            // new one is added.
            GuildFlagShipHangarDetailInfo info = CommonLogicUtil.Convert2GuildFlagShipHangarDetailInfo(proShipHangarDetailInfo);
            bool shipListChanged = false;
            ulong buildingInstanceId = 0UL;
            IGuildFlagShipHangarDataContainerClient client = this.DC.GetFlagShipHangarDSByInsId(info.m_instanceId) as IGuildFlagShipHangarDataContainerClient;
            if (client != null)
            {
                if (client.GetBasicInfoVersion() != info.m_basicInfoVersion)
                {
                    client.UpdateGuildFlagShipHangarBasicInfo(info.m_basicInfo);
                    client.SetBasicInfoVersion(info.m_basicInfoVersion);
                }
                if (client.GetShipHangarSlotListVersion() != info.m_shipListVersion)
                {
                    client.UpdateGuildFlagShipHangarShipList(info.m_shipList);
                    client.SetShipListVersion(info.m_shipListVersion);
                    shipListChanged = true;
                }
            }
            else
            {
                IGuildFlagShipHangarDataContainerClient sameSystemHangar = this.DC.GetAllFlagShipHangarDS().Find(elem => elem.GetReadOnlyBasicInfo().m_solarSystemId == info.m_basicInfo.m_solarSystemId) as IGuildFlagShipHangarDataContainerClient;
                if (sameSystemHangar == null)
                {
                    this.DC.AddGuildFlagShipHangarInfo(info);
                    client = this.DC.GetFlagShipHangarDSByInsId(info.m_instanceId) as IGuildFlagShipHangarDataContainerClient;
                }
                else
                {
                    // Read before the basic info is overwritten below, so the value comes from the
                    // reused hangar's info as it stood before this update.
                    buildingInstanceId = sameSystemHangar.GetReadOnlyBasicInfo().m_buildingInstanceId;
                    client = sameSystemHangar;
                    client.UpdateGuildFlagShipHangarBasicInfo(info.m_basicInfo);
                    client.SetBasicInfoVersion(info.m_basicInfoVersion);
                    client.UpdateGuildFlagShipHangarShipList(info.m_shipList);
                    client.SetShipListVersion(info.m_shipListVersion);
                }
                // A new or reused hangar always counts as changed, so its slot list gets built.
                shipListChanged = true;
            }
            // The locker string is stored on every call, whichever branch ran.
            this.m_guildFlagShipHangarLocker = hangarLocker;
            if (buildingInstanceId != 0UL)
            {
                // The removal runs before the insert, so if the old key equals info.m_instanceId
                // the freshly built list is the one kept. For example, a reused hangar with
                // building id 5 and incoming instance id 9 drops key 5 and gains key 9.
                this.m_guildFlagShipHangarSlotListDict.Remove(buildingInstanceId);
            }
            if (shipListChanged)
            {
                this.m_guildFlagShipHangarSlotListDict[info.m_instanceId] = this.CreateStaticFlagShipListByHangarDC(client);
            }
        }

        public void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList)
        {
            this.DC.UpdateGuildFlagShipOptLogInfoList(logInfoList);
        }

        public bool ChangeFlagShipFuel(ulong shipHangarInsId, int slotIndex, ulong fuelInstanceId, int fuelIndex, int fuelSupplementCount, out int errCode)
        {
            IGuildFlagShipHangarDataContainer flagShipHangarDSByInsId = this.DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
            IStaticFlagShipDataContainer container = flagShipHangarDSByInsId.GetShipDataContainer(slotIndex, false);
            ConfigDataFlagShipRelativeData confRelativeData = container.GetConfRelativeData();
            IGuildItemStoreClient compItemStore = this.m_owner.GetCompItemStore() as IGuildItemStoreClient;
            // A count of zero or more takes that many energy package items out of the store. A
            // negative count puts its absolute value back at fuelIndex with fuelInstanceId.
            // ChangeFuel gets the signed count: 3 removes three packages and calls ChangeFuel(3),
            // while -2 adds two and calls ChangeFuel(-2).
            if (fuelSupplementCount >= 0)
            {
                if (!compItemStore.RemoveGuildStoreItemById(StoreItemType.StoreItemType_Normal, confRelativeData.EnergyPackageItemId, fuelSupplementCount))
                {
                    // On a store failure errCode is int.MinValue and the ship's fuel is left
                    // unchanged.
                    errCode = -2147483648;
                    return false;
                }
            }
            else if (!compItemStore.AddItemInMSStoreAutoOverlay(fuelIndex, fuelInstanceId, StoreItemType.StoreItemType_Normal, confRelativeData.EnergyPackageItemId, Math.Abs(fuelSupplementCount)))
            {
                errCode = -2147483648;
                return false;
            }
            LogicBlockFlagShipCompStaticBasicInfo lBFlagShipBasicInfo = this.GetStaticFlagShip(shipHangarInsId, slotIndex).GetLBFlagShipBasicInfo();
            lBFlagShipBasicInfo.ChangeFuel(fuelSupplementCount);
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Returns null when the hangar or the slot's container is missing; otherwise returns the
        /// captain info from the ship instance info.
        /// </summary>
        public override PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, int slotIndex)
        {
            IGuildFlagShipHangarDataContainer flagShipHangarDSByInsId = this.DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
            if (flagShipHangarDSByInsId == null)
            {
                return null;
            }
            IStaticFlagShipDataContainer container = flagShipHangarDSByInsId.GetShipDataContainer(slotIndex, false);
            return container?.GetReadOnlyShipInstanceInfo().m_captainInfo;
        }

        /// <summary>
        /// Same lookup as the slot overload, but the ship container is located by ship instance id.
        /// </summary>
        public override PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, ulong shipInstanceId)
        {
            IGuildFlagShipHangarDataContainer flagShipHangarDSByInsId = this.DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
            if (flagShipHangarDSByInsId == null)
            {
                return null;
            }
            IStaticFlagShipDataContainer container = flagShipHangarDSByInsId.GetShipDataContainer(shipInstanceId, false);
            return container?.GetReadOnlyShipInstanceInfo().m_captainInfo;
        }

        /// <summary>
        /// Each ship gets a fresh captain object and the owner's item store as a client store;
        /// UnpackShipFromItemStore uses this.
        /// </summary>
        protected override ILBStaticFlagShip CreateLBStaticPlayerShip(IStaticFlagShipDataContainer shipDC, int hangarIndex)
        {
            LBFlagShipStaticCaptain captain = new LBFlagShipStaticCaptain();
            return new LBStaticFlagShipClient(shipDC, this.m_owner.GetCompItemStore() as IGuildItemStoreClient, hangarIndex, captain);
        }

        protected IGuildDataContainerClient DC =>
            this.m_owner.GetGuildDataContainer();
    }
}

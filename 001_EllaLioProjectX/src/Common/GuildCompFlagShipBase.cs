using EllaLio.ConfigData;
using EllaLio.SensitiveWords;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract partial class GuildCompFlagShipBase : GuildCompBase, IGuildCompFlagShipBase, IGuildFlagShipBase
    {
        protected string m_guildFlagShipHangarLocker;
        protected Dictionary<ulong, List<ILBStaticFlagShip>> m_guildFlagShipHangarSlotListDict;

        public GuildCompFlagShipBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
            m_guildFlagShipHangarSlotListDict = new Dictionary<ulong, List<ILBStaticFlagShip>>();
        }

        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarById(ulong instanceId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetGuildFlagShipHangarByIdMarker.Auto())
#endif
            {
                return DC.GetFlagShipHangarDSByInsId(instanceId);
            }
        }

        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarBySolarSystemId(int solarSystemId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetGuildFlagShipHangarBySolarSystemIdMarker.Auto())
#endif
            {
                return DC.GetFlagShipHangarDSBySolarSystemId(solarSystemId);
            }
        }

        public List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarList()
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetAllFlagShipHangarListMarker.Auto())
#endif
            {
                return DC.GetAllFlagShipHangarDS();
            }
        }

        public virtual bool CheckForGuildFlagShipHangarScanning(
            string gameUserId,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipHangarScanningMarker.Auto())
#endif
            {
                errCode = 0;
                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipHangarInfoReq(
            string gameUserId,
            int solarSystemId,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipHangarInfoReqMarker.Auto())
#endif
            {
                errCode = 0;
                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipHangarLocking(
            string gameUserId,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipHangarLockingMarker.Auto())
#endif
            {
                errCode = 0;
                string lockerId = GetShipHangarLockMaster();
                if (lockerId == gameUserId)
                {
                    errCode = -3024;
                    return false;
                }
                if (!string.IsNullOrEmpty(lockerId))
                {
                    errCode = -3008;
                    return false;
                }
                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipHangarUnlocking(
            string gameUserId,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipHangarUnlockingMarker.Auto())
#endif
            {
                errCode = 0;
                string lockerId = GetShipHangarLockMaster();
                if (lockerId != gameUserId)
                {
                    errCode = -3008;
                    return false;
                }
                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipUnpack(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            ulong shipItemStoreInsId,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipUnpackMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                var itemInfo = kfl.GetCompItemStore().GetItemInfoByItemInsId(shipItemStoreInsId);
                if (itemInfo == null)
                {
                    errCode = -3020;
                    return false;
                }
                var shipConf = itemInfo.GetConfigInfo<ConfigDataSpaceShipInfo>();
                if (shipConf == null || shipConf.Type != ShipType.ShipType_Flagship)
                {
                    errCode = -3006;
                    return false;
                }
                var shipItemStore = kfl.GetCompItemStore().GetItemInfoByItemInsId(itemInfo.GetInstanceId());
                if (shipItemStore == null)
                {
                    errCode = -3016;
                    return false;
                }

                if (!IsHangarSlotAvailableForUnpackFlagShip(hangarDC, hangarSlotIndex, shipConf, out errCode))
                    return false;

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipPack(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipPackMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipAddModuleEquip(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            int equipSlotIndex,
            int equipItemStoreIndex,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipAddModuleEquipMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0 || equipSlotIndex < 0 || equipItemStoreIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                var shipConfId = hangarDC.GetShipDataContainer(hangarSlotIndex).GetShipConfId();
                var shipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
                if (equipSlotIndex >= shipConf.LowSlotCount)
                {
                    errCode = -3019;
                    return false;
                }

                var shipEquipModuleStoreItem = kfl.GetCompItemStore().GetItemInfoByIndex(equipItemStoreIndex);
                if (shipEquipModuleStoreItem == null || !shipEquipModuleStoreItem.IsInBaseStore())
                {
                    errCode = -3016;
                    return false;
                }

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipRemoveModuleEquip(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            int equipSlotIndex,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipRemoveModuleEquipMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0 || equipSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                var shipConfId = hangarDC.GetShipDataContainer(hangarSlotIndex).GetShipConfId();
                var shipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfId);
                if (equipSlotIndex >= shipConf.LowSlotCount)
                {
                    errCode = -3019;
                    return false;
                }

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipSupplementFuel(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            int supplementCount,
            int applySupplementCount,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipSupplementFuelMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                var shipDC = hangarDC.GetShipDataContainer(hangarSlotIndex);
                var specInfo = shipDC.GetConfRelativeData();
                var energyPackageItem = kfl.GetCompItemStore().GetItemInfoByItemId(
                    StoreItemType.StoreItemType_Normal, specInfo.EnergyPackageItemId);
                var fuelStoreCount = energyPackageItem != null ?
                    energyPackageItem.GetItemCount() - applySupplementCount : -applySupplementCount;
                if (fuelStoreCount < supplementCount)
                {
                    errCode = -3009;
                    return false;
                }

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipCaptainRegister(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            DateTime currTime,
            List<int> drivingLicenseIdList,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipCaptainRegisterMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                var shipDC = hangarDC.GetShipDataContainer(hangarSlotIndex);
                if (shipDC.GetFlagShipCaptainInfo() != null)
                {
                    errCode = -3010;
                    return false;
                }

                var driverShip = GetStaticFlagShipByDriver(gameUserId);
                if (driverShip != null)
                {
                    errCode = -3031;
                    return false;
                }

                if (drivingLicenseIdList != null)
                {
                    var drivingLicenseIdForDrivingShip = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipDC.GetShipConfId()));
                    for (int i = 0; i < drivingLicenseIdList.Count; ++i)
                    {
                        if (drivingLicenseIdList[i] == drivingLicenseIdForDrivingShip)
                            return true;
                    }
                    errCode = -3045;
                    return false;
                }

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipCaptainUnregister(
            string gameUserId,
            ulong shipHangarInsId,
            int hangarSlotIndex,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipCaptainUnregisterMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                var shipDC = hangarDC.GetShipDataContainer(hangarSlotIndex);
                if (shipDC.GetFlagShipCaptainInfo() == null)
                {
                    errCode = -3011;
                    return false;
                }

                return true;
            }
        }

        public virtual bool CheckForGuildFlagShipRename(
            string gameUserId, 
            ulong shipHangarInsId, 
            int hangarSlotIndex, 
            string name, 
            DateTime currTime, 
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CheckForGuildFlagShipRenameMarker.Auto())
#endif
            {
                errCode = 0;
                if (hangarSlotIndex < 0)
                {
                    errCode = -3019;
                    return false;
                }

                IGuildFlagShipHangarDataContainer hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null || hangarDC.GetReadOnlyBasicInfo().m_isDestroyed || hangarDC.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    errCode = -3001;
                    return false;
                }

                if (!HasAvailableFlagShip(hangarDC, hangarSlotIndex, currTime, out errCode))
                    return false;

                if (SensitiveWords.SensitiveWords.IsSensitiveWord(name))
                {
                    errCode = -3012;
                    return false;
                }

                return true;
            }
        }

        public bool IsHangarSlotUnlock(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.IsHangarSlotUnlockMarker.Auto())
#endif
            {
                float unlockSlotCount = kfl.GetCompPropertiesCalculater().CalcGuildPropertiesById(
                    shipHangarDC.GetReadOnlyBasicInfo().m_solarSystemId,
                    GuildPropertiesId.GuildPropertiesId_SolarSystemFlagShipDockingAdd);
                if (index >= unlockSlotCount)
                    return false;
                return true;
            }
        }

        public int GetHangarUnlockSlotCount(IGuildFlagShipHangarDataContainer shipHangarDC)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetHangarUnlockSlotCountMarker.Auto())
#endif
            {
                float unlockSlotCount = kfl.GetCompPropertiesCalculater().CalcGuildPropertiesById(
                    shipHangarDC.GetReadOnlyBasicInfo().m_solarSystemId,
                    GuildPropertiesId.GuildPropertiesId_SolarSystemFlagShipDockingAdd);
                return (int)unlockSlotCount;
            }
        }

        public RankType GetHangarSlotRankType(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetHangarSlotRankTypeMarker.Auto())
#endif
            {
                return index >= 3 ? RankType.RankType_T2 : RankType.RankType_T1;
            }
        }

        public ILBStaticFlagShip GetStaticFlagShip(ulong shipHangarInsId, int slotIndex)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetStaticFlagShipMarker.Auto())
#endif
            {
                if (!m_guildFlagShipHangarSlotListDict.TryGetValue(shipHangarInsId, out var shipList))
                    return null;
                if (slotIndex >= shipList.Count)
                    return null;
                return shipList[slotIndex];
            }
        }

        public List<ILBStaticFlagShip> GetStaticFlagShipList(ulong shipHangarInsId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetStaticFlagShipListMarker.Auto())
#endif
            {
                if (!m_guildFlagShipHangarSlotListDict.TryGetValue(shipHangarInsId, out var shipList))
                    return null;
                return shipList;
            }
        }

        public virtual void RegisterFlagShipDriver(ulong shipHangarInsId, int slotIndex, PlayerSimplestInfo driverInfo)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.RegisterFlagShipDriverMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null)
                    return;
                var shipDC = hangarDC.GetShipDataContainer(slotIndex);
                if (shipDC == null)
                    return;
                shipDC.RegisterFlagShipCaptain(driverInfo);
            }
        }

        public virtual void UnregisterFlagShipDriver(ulong shipHangarInsId, int slotIndex, string optGameUserId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.UnregisterFlagShipDriverMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null)
                    return;
                var shipDC = hangarDC.GetShipDataContainer(slotIndex);
                if (shipDC == null)
                    return;
                shipDC.UnregisterFlagShipCaptain();
            }
        }

        public virtual void UpdateShipHangarLockMaster(string masterId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.UpdateShipHangarLockMasterMarker.Auto())
#endif
            {
                m_guildFlagShipHangarLocker = masterId;
            }
        }

        public virtual void ClearShipHangarLockMaster()
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.ClearShipHangarLockMasterMarker.Auto())
#endif
            {
                m_guildFlagShipHangarLocker = null;
            }
        }

        public void SetFlagShipCustomName(ulong shipHangarInsId, int slotIndex, string name)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.SetFlagShipCustomNameMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null)
                    return;
                var shipDC = hangarDC.GetShipDataContainer(slotIndex);
                if (shipDC == null)
                    return;
                shipDC.UpdateShipName(name);
            }
        }

        public bool IsFlagShipUnsetFinished(DateTime currTime, ulong shipHangarInsId, int slotIndex)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.IsFlagShipUnsetFinishedMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null)
                    return false;
                var shipDC = hangarDC.GetShipDataContainer(slotIndex);
                if (shipDC == null)
                    return false;
                int prepareSeconds = shipDC.GetConfRelativeData().UnpackPrepareTime;
                DateTime unsetTime = shipDC.GetUnpackTime();
                return unsetTime.AddSeconds(prepareSeconds) <= currTime;
            }
        }

        public string GetShipHangarLockMaster()
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetShipHangarLockMasterMarker.Auto())
#endif
            {
                return m_guildFlagShipHangarLocker;
            }
        }

        public List<IStaticFlagShipDataContainer> GetShipHangarFlagShipInstanceInfoList(ulong shipHangarInsId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetShipHangarFlagShipInstanceInfoListMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                if (hangarDC == null)
                    return null;
                var flagShipInstanceInfoList = new List<IStaticFlagShipDataContainer>();

                for (int i = 0; i < 5; ++i)
                    flagShipInstanceInfoList.Add(null);

                for (int i = 0; i < flagShipInstanceInfoList.Count; ++i)
                {
                    IStaticFlagShipDataContainer instanceInfo = null;
                    var shipDC = hangarDC.GetShipDataContainer(i, true);
                    if (shipDC != null)
                    {
                        instanceInfo = shipDC;
                    }

                    flagShipInstanceInfoList[i] = instanceInfo;
                }

                return flagShipInstanceInfoList;
            }
        }

        public IStaticFlagShipDataContainer GetFlagShipInfoByInsId(
            int shipHangarSolarSystemId,
            ulong shipInsId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetFlagShipInfoByInsIdMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSBySolarSystemId(shipHangarSolarSystemId);
                if (hangarDC == null)
                    return null;

                var targetShip = hangarDC.GetFlagShipDCList().Find((elem) => elem.GetInstanceId() == shipInsId);
                return targetShip;
            }
        }

        public IStaticFlagShipDataContainer GetFlagShipInfoByDrivingInfo(
            int shipHangarSolarSystemId,
            string drivingGameUserId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetFlagShipInfoByDrivingInfoMarker.Auto())
#endif
            {
                var hangarDC = DC.GetFlagShipHangarDSBySolarSystemId(shipHangarSolarSystemId);
                if (hangarDC == null)
                    return null;

                var targetShip = hangarDC.GetFlagShipDCList().Find((elem) =>
                elem.GetFlagShipCaptainInfo() != null &&
                elem.GetFlagShipCaptainInfo().m_gameUserId == drivingGameUserId);
                return targetShip;
            }
        }

        public ILBStaticFlagShip GetStaticFlagShipByDriver(string driverId)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetStaticFlagShipByDriverMarker.Auto())
#endif
            {
                foreach (var hangarShipListKV in m_guildFlagShipHangarSlotListDict)
                {
                    foreach (var shipE in hangarShipListKV.Value)
                    {
                        if (shipE == null)
                            continue;
                        var shipDC = shipE.GetShipDataContainer() as IStaticFlagShipDataContainer;
                        if (shipDC.GetReadOnlyShipInstanceInfo().m_captainInfo != null &&
                            shipDC.GetReadOnlyShipInstanceInfo().m_captainInfo.m_gameUserId == driverId)
                        {
                            return shipE;
                        }
                    }
                }
                return null;
            }
        }

        public List<int> GetFlagShipEquipModuleConfIdList(IStaticFlagShipDataContainer ship)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetFlagShipEquipModuleConfIdListMarker.Auto())
#endif
            {
                var equipModuleIdList = new List<int>();
                foreach (var equipModuleIndex in ship.GetReadOnlyShipInstanceInfo().m_moduleSlotList)
                {
                    var itemInfo = kfl.GetCompItemStore().GetItemInfoByIndex(equipModuleIndex);
                    if (itemInfo != null)
                        equipModuleIdList.Add(itemInfo.GetConfId());
                    else
                        equipModuleIdList.Add(0);
                }
                return equipModuleIdList;
            }
        }

        public List<GuildFlagShipOptLogInfo> GetGuildFlagShipOptLogInfoList()
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetGuildFlagShipOptLogInfoListMarker.Auto())
#endif
            {
                return DC.GetFlagShipOptLogInfoList();
            }
        }

        protected bool HasAvailableFlagShip(
            IGuildFlagShipHangarDataContainer shipHangarDC,
            int index,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.HasAvailableFlagShip_0Marker.Auto())
#endif
            {
                int unlockCount = GetHangarUnlockSlotCount(shipHangarDC);
                if (index >= unlockCount)
                {
                    errCode = -3003;
                    return false;
                }

                var shipDC = shipHangarDC.GetShipDataContainer(index);
                if (shipDC == null)
                {
                    errCode = -3047;
                    return false;
                }
                else if (shipDC.IsFlagShipDestroyed())
                {
                    errCode = -3048;
                    return false;
                }
                else if (!IsFlagShipUnsetFinished(
                    currTime, shipHangarDC.GetReadOnlyBasicInfo().m_buildingInstanceId, index))
                {
                    errCode = -3049;
                    return false;
                }
                else if (shipDC.GetShipState() != ShipState.InHangar)
                {
                    errCode = -3023;
                    return false;
                }

                errCode = 0;
                return true;
            }
        }

        protected bool HasAvailableFlagShip(
            IGuildFlagShipHangarDataContainer shipHangarDC,
            ulong shipInsId,
            DateTime currTime,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.HasAvailableFlagShip_1Marker.Auto())
#endif
            {
                var shipDC = shipHangarDC.GetFlagShipDCList().Find((elem) => elem.GetInstanceId() == shipInsId);
                if (shipDC == null)
                {
                    errCode = -3002;
                    return false;
                }

                return HasAvailableFlagShip(shipHangarDC, shipDC.GetShipHangarIndex(), currTime, out errCode);
            }
        }

        protected bool IsHangarSlotAvailableForUnpackFlagShip(
            IGuildFlagShipHangarDataContainer shipHangarDC,
            int index,
            ConfigDataSpaceShipInfo flagShipConfInfo,
            out int errCode)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.IsHangarSlotAvailableForUnpackFlagShipMarker.Auto())
#endif
            {
                errCode = 0;
                var shipDC = shipHangarDC.GetShipDataContainer(index);
                if (shipDC != null && !shipDC.IsFlagShipDestroyed())
                {
                    errCode = -3005;
                    return false;
                }

                int unlockCount = GetHangarUnlockSlotCount(shipHangarDC);
                if (index >= unlockCount)
                {
                    errCode = -3003;
                    return false;
                }

                if (flagShipConfInfo.Rank == RankType.RankType_T2)
                {
                    var rank2SlotUnlockType = GetHangarSlotRankType(shipHangarDC, index);
                    if (rank2SlotUnlockType == RankType.RankType_T1)
                    {
                        errCode = -3004;
                        return false;
                    }
                }
                else if (flagShipConfInfo.Rank == RankType.RankType_T3)
                {
                    CommonLogHelper.LogImp.ErrorLog(false,
                        "GuildCompFlagShipBase.IsHangarSlotAvailableForUnpackFlagShip check failed, flagShip id = {0} is T3 rank!",
                        flagShipConfInfo.ID);
                    errCode = -3004;
                    return false;
                }
                

                return true;
            }
        }

        protected void DestoryShip(ulong shipHangarInsId, int hangarIndex, DateTime currTime)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.DestoryShipMarker.Auto())
#endif
            {
                var ship = GetStaticFlagShip(shipHangarInsId, hangarIndex);

                UnregisterFlagShipDriver(shipHangarInsId, hangarIndex, null);

                ship.GetLBWeaponEquip().DestoryAllShipEquip(OperateLogItemChangeType.None);

                var shipItemStoreIndex = ((IStaticFlagShipDataContainer)ship.GetShipDataContainer()).GetShipStoreItemIndex();
                var storeItem = kfl.GetCompItemStore().GetItemInfoByIndex(shipItemStoreIndex);
                kfl.GetCompItemStore().RemoveItemDirectly(storeItem, OperateLogItemChangeType.DestroyShip, null);

                var hangarDC = DC.GetFlagShipHangarDSByInsId(shipHangarInsId);
                var shipDC = hangarDC.GetShipDataContainer(hangarIndex);
                if (shipDC != null)
                {
                    shipDC.UpdateFlagShipDestroyed(true);
                    shipDC.UpdateFlagShipDestroyedTime(currTime);
                }
                hangarDC.UnsetShip(hangarIndex);

                m_guildFlagShipHangarSlotListDict[shipHangarInsId][hangarIndex] = null;
            }
        }

        protected List<ILBStaticFlagShip> GetEmptyFlagShipHangarShipList()
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.GetEmptyFlagShipHangarShipListMarker.Auto())
#endif
            {
                var ret = new List<ILBStaticFlagShip>();
                for (int i = 0; i < 5; ++i)
                    ret.Add(null);

                return ret;
            }
        }

        protected List<ILBStaticFlagShip> CreateStaticFlagShipListByHangarDC(IGuildFlagShipHangarDataContainer hangarDC)
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            using (ProfilerDefine.CreateStaticFlagShipListByHangarDCMarker.Auto())
#endif
            {
                var ret = new List<ILBStaticFlagShip>();
                for (int i = 0; i < 5; ++i)
                    ret.Add(null);

                for (int i = 0; i < ret.Count; ++i)
                {
                    ILBStaticFlagShip shipItem = null;

                    if (!hangarDC.GetReadOnlyBasicInfo().m_isDestroyed)
                    {
                        var shipDC = hangarDC.GetShipDataContainer(i);
                        if (shipDC != null && !shipDC.IsFlagShipDestroyed())
                        {
                            shipItem = CreateLBStaticPlayerShip(shipDC, i);
                        }
                    }

                    ret[i] = shipItem;
                }

                return ret;
            }
        }

        protected IGuildDataContainerBase DC
        {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
            get
            {
#if (UNITY_EDITOR || USE_RECORD_FRAME_OP) && !TIMING_LOG
                using (ProfilerDefine.get_DCMarker.Auto())
#endif
                {
                    return kfl.GetGuildDataContainer();
                }
            }
#else
            get { return kfl.GetGuildDataContainer(); }
#endif
        }

        /// <summary>
        /// The captain of the flagship in a hangar slot; null when the hangar or the slot is empty.
        /// </summary>
        public abstract PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, int slotIndex);

        /// <summary>
        /// The captain of a flagship of the hangar, found by the ship's instance id.
        /// </summary>
        public abstract PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, ulong shipInstanceId);

        /// <summary>
        /// The logic block of the flagship in one hangar slot: each side makes its own.
        /// </summary>
        protected abstract ILBStaticFlagShip CreateLBStaticPlayerShip(IStaticFlagShipDataContainer shipDC, int hangarIndex);
    }
}

/*
 * Declares the guild flagship operations: hangar lookups, a family of CheckFor validators, and
 * mutators for the hangar lock holder, ship drivers and custom names. Hangars are found by 64-bit
 * instance id or by the Int32 solar system id they sit in, and slot queries then work on the
 * returned container. Each validator returns a bool and reports its reason through an out errCode,
 * and the time-dependent ones take the current DateTime from the caller instead of reading a
 * clock. Validators and mutators are separate members, so nothing in the contract itself ties a
 * check to the change that follows it.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildFlagShipBase
    {
        /// <summary>
        /// Two lookups resolve one hangar, by its 64-bit instance id or by the id of its solar
        /// system, and a third returns every hangar.
        /// </summary>
        IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarById(UInt64 instanceId);

        IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarBySolarSystemId(Int32 solarSystemId);

        List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarList();

        /// <summary>
        /// Each CheckFor method returns true when the action is allowed and false otherwise;
        /// because errCode is an out parameter, every implementation must assign it on every return
        /// path.
        /// </summary>
        bool CheckForGuildFlagShipHangarInfoReq(string gameUserId, int solarSystemId, out int errCode);

        bool CheckForGuildFlagShipHangarScanning(string gameUserId, out int errCode);

        bool CheckForGuildFlagShipHangarLocking(string gameUserId, out int errCode);

        bool CheckForGuildFlagShipHangarUnlocking(string gameUserId, out int errCode);

        /// <summary>
        /// Unpack names the ship item by its item store instance id (ulong), while the equip check
        /// names its item by an int item store index.
        /// </summary>
        bool CheckForGuildFlagShipUnpack(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                         ulong shipItemStoreInsId, out int errCode);

        /// <summary>
        /// Pack, equip, remove, fuel, captain and rename checks all take currTime, so their time
        /// conditions are judged against the caller's clock.
        /// </summary>
        bool CheckForGuildFlagShipPack(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                       System.DateTime currTime,
                                       out int errCode);

        bool CheckForGuildFlagShipAddModuleEquip(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                                 int equipSlotIndex, int equipItemStoreIndex, System.DateTime currTime,
                                                 out int errCode);

        bool CheckForGuildFlagShipRemoveModuleEquip(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                                    int equipSlotIndex, System.DateTime currTime,
                                                    out int errCode);

        bool CheckForGuildFlagShipSupplementFuel(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                                 int supplementCount, int applySupplementCount, System.DateTime currTime,
                                                 out int errCode);

        /// <summary>
        /// Only the captain register check also receives a list of driving license ids.
        /// </summary>
        bool CheckForGuildFlagShipCaptainRegister(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                                  System.DateTime currTime,
                                                  List<int> drivingLicenseIdList, out int errCode);

        bool CheckForGuildFlagShipCaptainUnregister(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex,
                                                    System.DateTime currTime,
                                                    out int errCode);

        bool CheckForGuildFlagShipRename(string gameUserId, UInt64 shipHangarInsId, int hangarSlotIndex, string name,
                                         System.DateTime currTime,
                                         out int errCode);

        /// <summary>
        /// Slot queries take the hangar container itself, so the caller resolves the hangar first,
        /// for example with GetGuildFlagShipHangarById, then asks about a slot index.
        /// </summary>
        bool IsHangarSlotUnlock(IGuildFlagShipHangarDataContainer shipHangarDC, int index);

        int GetHangarUnlockSlotCount(IGuildFlagShipHangarDataContainer shipHangarDC);

        RankType GetHangarSlotRankType(IGuildFlagShipHangarDataContainer shipHangarDC, int index);

        ILBStaticFlagShip GetStaticFlagShip(UInt64 shipHangarInsId, int slotIndex);

        /// <summary>
        /// The hangar lock holder is one master id string: update replaces it, get reads it back
        /// and clear removes it.
        /// </summary>
        void UpdateShipHangarLockMaster(string masterId);

        string GetShipHangarLockMaster();

        void ClearShipHangarLockMaster();

        /// <summary>
        /// Registration stores a PlayerSimplestInfo for a hangar slot, while unregistration takes
        /// only an optGameUserId string for that slot.
        /// </summary>
        void RegisterFlagShipDriver(UInt64 shipHangarInsId, int slotIndex, PlayerSimplestInfo driverInfo);

        void UnregisterFlagShipDriver(UInt64 shipHangarInsId, int slotIndex, string optGameUserId);

        void SetFlagShipCustomName(UInt64 shipHangarInsId, int slotIndex, string name);

        /// <summary>
        /// Takes currTime first, so the unset state of the slot is judged against the caller's
        /// clock.
        /// </summary>
        bool IsFlagShipUnsetFinished(System.DateTime currTime, UInt64 shipHangarInsId, int slotIndex);

        /// <summary>
        /// Two overloads find a driver either by hangar slot index or by the ship's own instance id
        /// within the hangar.
        /// </summary>
        PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, int slotIndex);

        PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, ulong shipInstanceId);

        List<IStaticFlagShipDataContainer> GetShipHangarFlagShipInstanceInfoList(UInt64 shipHangarInsId);

        /// <summary>
        /// These two lookups key the hangar by solar system id, not hangar instance id, and find
        /// the ship by its instance id or by the game user id driving it.
        /// </summary>
        IStaticFlagShipDataContainer GetFlagShipInfoByInsId(int shipHangarSolarSystemId, UInt64 shipInsId);

        IStaticFlagShipDataContainer GetFlagShipInfoByDrivingInfo(int shipHangarSolarSystemId, string drivingGameUserId);

        List<int> GetFlagShipEquipModuleConfIdList(IStaticFlagShipDataContainer ship);

        List<GuildFlagShipOptLogInfo> GetGuildFlagShipOptLogInfoList();
    }
}

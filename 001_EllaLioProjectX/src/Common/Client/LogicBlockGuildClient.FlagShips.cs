/*
 * Client-side flagship and guild-fleet logic for the local player, mostly delegating to the shared
 * guild object in m_guild and reading player identity from m_playerCtx. Each CheckFor method runs
 * up to three gates in order: a guild id of 0 yields -1800, a missing guild permission yields
 * -3014, and otherwise m_guild runs its own check and sets errCode. Other methods apply server
 * acknowledgements to the flagship's local equipment, forward driver, name and log updates, or
 * read hangar and ship data with null-like defaults when the guild id is 0. The fleet region fills
 * a cooldown table, records whether fleet data has been initialized, and reads per-fleet settings
 * with fallback values.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Common.Client
{
    #region Guild FlagShip
    public partial class LogicBlockGuildClient : LogicBlockGuildBase
    {
        /// <summary>
        /// Converts each protocol transform entry into the command form m_guild expects, keeping
        /// list order, then lets m_guild move the ship out of its hangar slot into the item store;
        /// the return value and toItem come straight from m_guild.
        /// </summary>
        public bool PackFlagShipToItemStore(UInt64 shipHangarInsId, int hangarIndex, 
            int resumeStoreItemIndex, UInt64 resumeItemInsId, List<ProStoreItemTransformInfo> resumedShipEquipInfo, out LBStoreItem toItem)
        {
            // One converted entry per input entry, so the command list has the same length and
            // order as resumedShipEquipInfo.
            List<StoreItemTransformInfo> resumedShipEquipCmd = new List<StoreItemTransformInfo>();
            foreach (var info in resumedShipEquipInfo)
            {
                resumedShipEquipCmd.Add(CommonLogicUtil.Convert2StoreItemTransformInfo(info));
            }
            // Nothing is packed here; the ship and equipment changes happen inside m_guild.
            return m_guild.PackShipToItemStore(shipHangarInsId, hangarIndex, resumeStoreItemIndex, resumeItemInsId, resumedShipEquipCmd, out toItem);
        }

        /// <summary>
        /// Applies an add-module acknowledgement to the flagship in the given hangar slot. It can
        /// swap out an existing module first, and it reports through isItemStoreContextChanged
        /// whether the store view needs a refresh.
        /// </summary>
        public bool SetFlagShipModuleEquipToShip(GuildFlagShipHangarShipAddModuleEquip2SlotAck msg, out bool isItemStoreContextChanged)
        {
            ILBStaticFlagShip flagShip = m_guild.GetStaticFlagShip(msg.InstanceId, msg.HangarShipIndex);
            // Equipment changes go through the flagship-specific client setup component, which
            // gives access to SetItem2SlotGroup and RemoveItemFromSlotGroup.
            var setup = flagShip.GetLBWeaponEquipSetup() as LogicBlockShipCompWeaponEquipSetupClient4FlagShip;
            // Only the low slot group is addressed, selected by EquipSlotIndex, in both this
            // method and RemoveFlagShipModuleEquipFromShip.
            var slotGroup = flagShip.GetLBWeaponEquip().GetLowSlotGroup(msg.EquipSlotIndex);
            isItemStoreContextChanged = false;
            // The source item is looked up by its store index before any branch, so both the
            // plain-add and the swap paths place the same item.
            var srcItem = m_guild.GetItemInfoByIndex(msg.SrcStoreItemIndex);

            // A RemoveEquipStoreItemIndex of -1 selects a pure add. Any other value means the
            // occupant at that store index is removed first.
            if (msg.RemoveEquipStoreItemIndex == -1)
            {
                // no need to remove equip when adding equip
                LBStoreItem toItem;
                int oldEquipCount;
                if (!setup.SetItem2SlotGroup(slotGroup, srcItem, default(SimpleItemInfo), null, 
                    msg.DestStoreItemIndex, msg.DestStoreItemInstanceId, out toItem, out oldEquipCount))
                    return false;
                // The store context is flagged as changed only when the setup reports an old equip
                // count of exactly 1; any other count leaves the flag false.
                if (oldEquipCount == 1)
                    isItemStoreContextChanged = true;
            }
            else
            {
                // Starts at 0 so the later count check is false when no add is performed.
                int count = 0;
                LBStoreItem toItem;
                if (!setup.RemoveItemFromSlotGroup(slotGroup, msg.RemoveEquipStoreItemIndex, 
                    msg.RemoveEquipStoreItemInstanceId, null, out toItem))
                    return false;
                isItemStoreContextChanged = true;
                // With an AddEquipCount of 0 the swap becomes a pure removal and the slot is left
                // empty.
                if (msg.AddEquipCount != 0)
                {
                    if (!setup.SetItem2SlotGroup(slotGroup, srcItem, default(SimpleItemInfo), null, msg.DestStoreItemIndex,
                        msg.DestStoreItemInstanceId, out toItem, out count))
                        return false;
                }

                if (count == 1)
                    isItemStoreContextChanged = true;
            }

            return true;
        }

        /// <summary>
        /// Applies a remove-module acknowledgement to the flagship's low slot group.
        /// isItemStoreContextChanged is set to true before the removal, so it stays true even when
        /// the removal returns false.
        /// </summary>
        public bool RemoveFlagShipModuleEquipFromShip(GuildFlagShipHangarShipRemoveModuleEquip2SlotAck msg, out bool isItemStoreContextChanged)
        {
            var flagShip = m_guild.GetStaticFlagShip(msg.InstanceId, msg.HangarShipIndex);
            var setup = flagShip.GetLBWeaponEquipSetup() as LogicBlockShipCompWeaponEquipSetupClient4FlagShip;
            var slotGroup = flagShip.GetLBWeaponEquip().GetLowSlotGroup(msg.EquipSlotIndex);
            isItemStoreContextChanged = true;

            LBStoreItem item;
            if (!setup.RemoveItemFromSlotGroup(slotGroup, msg.RemoveEquipStoreItemIndex,
                msg.RemoveEquipStoreItemInstanceId, null, out item))
                return false;
            return true;
        }

        /// <summary>
        /// Forwards a fuel change for one hangar slot to m_guild; errCode and the result come from
        /// m_guild without a guild-id or permission check here.
        /// </summary>
        public bool ChangeFlagShipFuel(UInt64 shipHangarInsId, int slotIndex, UInt64 fuelInstanceId, int fuelIndex, int fuelSupplementCount, out int errCode)
        {
            return m_guild.ChangeFlagShipFuel(shipHangarInsId, slotIndex, fuelInstanceId, fuelIndex, fuelSupplementCount, out errCode);
        }

        /// <summary>
        /// Registers the local player as driver of the ship in the given hangar slot, sending a
        /// snapshot of the character's user id, name, level, profession and avatar id.
        /// </summary>
        public void RegisterFlagShipDriver(UInt64 shipHangarInsId, int slotIndex)
        {
            // Every field is read from the character when the call is made, so later level or name
            // changes are not reflected in this snapshot.
            var character = new PlayerSimplestInfo
            {
                m_gameUserId = m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                m_name = m_playerCtx.GetLBCharacter().GetName(),
                m_level = m_playerCtx.GetLBCharacter().GetLevel(),
                m_profession = m_playerCtx.GetLBCharacter().GetProfession(),
                m_avatarId = m_playerCtx.GetLBCharacter().GetAvatarId()
            };

            m_guild.RegisterFlagShipDriver(shipHangarInsId, slotIndex, character);
        }

        public void UnregisterFlagShipDriver(UInt64 shipHangarInsId, int slotIndex)
        {
            // Passes null as the third argument, unlike registration, which passes the player
            // snapshot.
            m_guild.UnregisterFlagShipDriver(shipHangarInsId, slotIndex, null);
        }

        /// <summary>
        /// Unlike SetFlagShipCustomName, this forwards the name without checking the guild id
        /// first.
        /// </summary>
        public void UpdateFlagShipName(UInt64 shipHangarInsId, int slotIndex,string name)
        {
            m_guild.SetFlagShipCustomName(shipHangarInsId, slotIndex, name);
        }

        public void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList)
        {
            m_guild.UpdateGuildFlagShipOptLogInfoList(logInfoList);
        }

        /// <summary>
        /// Most read accessors from here on start with the same gate: when GetGuildId() is 0 they
        /// return false, 0, RankType_Invalid or null instead of calling m_guild, so callers must
        /// handle those defaults.
        /// </summary>
        public bool IsHangarSlotUnlock(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
            if (GetGuildId() == 0)
                return false;
            return m_guild.IsHangarSlotUnlock(shipHangarDC, index);
        }

        public int GetHangarUnlockSlotCount(IGuildFlagShipHangarDataContainer shipHangarDC)
        {
            if (GetGuildId() == 0)
                return 0;

            return m_guild.GetHangarUnlockSlotCount(shipHangarDC);
        }

        public RankType GetHangarSlotRankType(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
            if (GetGuildId() == 0)
                return RankType.RankType_Invalid;

            return m_guild.GetHangarSlotRankType(shipHangarDC, index);
        }

        /// <summary>
        /// Returns null when the guild id is 0, otherwise whatever m_guild holds for that hangar
        /// instance and slot index.
        /// </summary>
        public ILBStaticFlagShip GetStaticFlagShip(UInt64 shipHangarInsId, int slotIndex)
        {
            if (GetGuildId() == 0)
                return null;
            return m_guild.GetStaticFlagShip(shipHangarInsId, slotIndex);
        }

        public List<ILBStaticFlagShip> GetStaticFlagShipList(UInt64 shipHangarInsId)
        {
            if (GetGuildId() == 0)
                return null;
            return m_guild.GetStaticFlagShipList(shipHangarInsId);
        }

        public List<IStaticFlagShipDataContainer> GetShipHangarFlagShipInstanceInfoList(UInt64 shipHangarInsId)
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetShipHangarFlagShipInstanceInfoList(shipHangarInsId);
        }
        
        /// <summary>
        /// Returns silently when the guild id is 0, so the rename is dropped without any error
        /// value.
        /// </summary>
        public void SetFlagShipCustomName(UInt64 shipHangarInsId, int slotIndex, string name)
        {
            if (GetGuildId() == 0)
                return;
            m_guild.SetFlagShipCustomName(shipHangarInsId, slotIndex, name);
        }
        
        public List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarList()
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetAllFlagShipHangarList();
        }
        
        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarById(UInt64 instanceId)
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetGuildFlagShipHangarById(instanceId);
        }
        
        public string GetShipHangarLockMaster()
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetShipHangarLockMaster();
        }
        
        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarBySolarSystemId(int solarSystemId)
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetGuildFlagShipHangarBySolarSystemId(solarSystemId);
        }
        
        public PlayerSimplestInfo GetFlagShipDriverInfo(UInt64 shipHangarInsId, int slotIndex)
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetFlagShipDriverInfo(shipHangarInsId, slotIndex);
        }

        public List<GuildFlagShipOptLogInfo> GetGuildFlagShipOptLogInfoList()
        {
            if (GetGuildId() == 0)
                return null;

            return m_guild.GetGuildFlagShipOptLogInfoList();
        }

        /// <summary>
        /// Allows the hangar info request if the player has either the drive or the manage
        /// permission; only when both are missing is -3014 returned.
        /// </summary>
        public bool CheckForGuildFlagShipHangarInfoReq(string gameUserId, int solarSystemId, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            // The job list is fetched once and tested against each permission in turn.
            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipDrive) &&
                !GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            // Passes the caller-supplied gameUserId rather than the local character's id, unlike
            // the other CheckFor methods.
            return m_guild.CheckForGuildFlagShipHangarInfoReq(gameUserId, solarSystemId, out errCode);
        }

        /// <summary>
        /// Uses the same either-permission rule as the info request, then checks with the local
        /// player's user id.
        /// </summary>
        public bool CheckForGuildFlagShipHangarScanning(out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipDrive) &&
                !GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipHangarScanning(m_playerCtx.GetLBCharacter().GetPlayerUserId(), out errCode);
        }

        /// <summary>
        /// Locking needs the manage permission alone, as do unlocking, unpack, pack, module add and
        /// remove, fuel supplement and rename below.
        /// </summary>
        public bool CheckForGuildFlagShipHangarLocking(out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipHangarLocking(m_playerCtx.GetLBCharacter().GetPlayerUserId(), out errCode);
        }

        public bool CheckForGuildFlagShipHangarUnlocking(out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipHangarUnlocking(m_playerCtx.GetLBCharacter().GetPlayerUserId(), out errCode);
        }

        /// <summary>
        /// After the guild-id and manage-permission gates, m_guild validates moving the ship item
        /// from the store into the given hangar slot for the local player.
        /// </summary>
        public bool CheckForGuildFlagShipUnpack(
            UInt64 shipHangarInsId, int hangarSlotIndex, UInt64 shipItemStoreInsId, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipUnpack(m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, shipItemStoreInsId, out errCode);
        }

        /// <summary>
        /// currTime is forwarded to m_guild unchanged; this method does no time check itself.
        /// </summary>
        public bool CheckForGuildFlagShipPack(UInt64 shipHangarInsId, int hangarSlotIndex, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipPack(m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipAddModuleEquip(
            UInt64 shipHangarInsId, int hangarSlotIndex, int equipSlotIndex, int equipItemStoreIndex, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipAddModuleEquip(
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, equipSlotIndex, equipItemStoreIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipRemoveModuleEquip(
            UInt64 shipHangarInsId, int hangarSlotIndex, int equipSlotIndex, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }

            return m_guild.CheckForGuildFlagShipRemoveModuleEquip(
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, equipSlotIndex, currTime, out errCode);
        }
        
        /// <summary>
        /// Validates a batch of fuel supplements, one entry per hangar ship. The first entry that
        /// fails stops the loop and returns false with the errCode that m_guild set.
        /// </summary>
        public bool CheckForGuildFlagShipSupplementFuel(UInt64 shipHangarInsId, 
            List<ProGuildFlagShipHangarShipSupplementFuelInfo> shipSupplementFuelInfoList, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, 
                GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }
            // Sorts the caller's list in place in ascending SupplementCount order, so the list
            // stays reordered after the call.
            shipSupplementFuelInfoList.Sort(GuildFlagShipSupplementFuelInfoComparer);
            // offset is the total SupplementCount of all entries already accepted, passed so each
            // check sees what earlier entries consume. Example: counts 5, 2, 3 sort to 2, 3, 5 and
            // are checked with offsets 0, 2 and 5.
            var offset = 0;
            foreach (var info in shipSupplementFuelInfoList)
            {
                if (m_guild.CheckForGuildFlagShipSupplementFuel(m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                    info.HangarShipIndex, info.SupplementCount, offset, currTime, out errCode))
                {
                    offset += info.SupplementCount;
                }
                else
                    return false;
            }
            // Reached after every entry passes, or at once for an empty list, which therefore
            // succeeds with errCode 0.
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Registering as captain requires only the drive permission; the license id list is passed
        /// on to m_guild.
        /// </summary>
        public bool CheckForGuildFlagShipCaptainRegister(
            UInt64 shipHangarInsId, int hangarSlotIndex, DateTime currTime, List<int> drivingLicenseIdList, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, GuildPermission.GuildPermission_FlagShipDrive))
            {
                errCode = -3014;
                return false;
            }
            return m_guild.CheckForGuildFlagShipCaptainRegister(
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, currTime, drivingLicenseIdList, out errCode);
        }
        
        /// <summary>
        /// Unlike the other checks, m_guild's own check runs before any permission test, and which
        /// permission is needed depends on who currently captains the ship.
        /// </summary>
        public bool CheckForGuildFlagShipCaptainUnregister(
            UInt64 shipHangarInsId, int hangarSlotIndex, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            // A failure here returns m_guild's errCode, so a player lacking permission may receive
            // that code rather than -3014.
            if (!m_guild.CheckForGuildFlagShipCaptainUnregister(
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, currTime, out errCode))
                return false;

            //如果是自己，检查GuildPermission_FlagShipDrive
            var flagShipHangarDataContainer = m_guild.GetGuildFlagShipHangarById(shipHangarInsId);
            // Fetches the slot's ship data with false as the second argument to read the current
            // captain's info.
            var flagShipDataContainer = flagShipHangarDataContainer.GetShipDataContainer(hangarSlotIndex, false);
            var flagShipDriverInfo = flagShipDataContainer.GetFlagShipCaptainInfo();
            var playerJobList = GetGuildJob();

            // Compares the recorded captain's user id with the local player's id to choose between
            // the drive and manage permission checks.
            if (flagShipDriverInfo.m_gameUserId == m_playerCtx.GetLBCharacter().GetPlayerUserId())
            {
                if (!GuildMemberBase.HasPermission(playerJobList, GuildPermission.GuildPermission_FlagShipDrive))
                {
                    errCode = -3014;
                    return false;
                }
            }
            else
            {
                //不是自己就检查GuildPermission_FlagShipManage
                if (!GuildMemberBase.HasPermission(playerJobList, GuildPermission.GuildPermission_FlagShipManage))
                {
                    errCode = -3014;
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Rename goes through the guild-id and manage-permission gates, then m_guild checks the
        /// name and timing.
        /// </summary>
        public bool CheckForGuildFlagShipRename(
            UInt64 shipHangarInsId, int hangarSlotIndex, string name, DateTime currTime, out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            var playerJobList = GetGuildJob();
            if (!GuildMemberBase.HasPermission(playerJobList, GuildPermission.GuildPermission_FlagShipManage))
            {
                errCode = -3014;
                return false;
            }
            return m_guild.CheckForGuildFlagShipRename(
                m_playerCtx.GetLBCharacter().GetPlayerUserId(), shipHangarInsId,
                hangarSlotIndex, name, currTime, out errCode);
        }

        /// <summary>
        /// Comparison used by the fuel-supplement sort: a negative result puts fuelInfoA first, so
        /// entries order by ascending SupplementCount.
        /// </summary>
        private int GuildFlagShipSupplementFuelInfoComparer(
            ProGuildFlagShipHangarShipSupplementFuelInfo fuelInfoA, 
            ProGuildFlagShipHangarShipSupplementFuelInfo fuelInfoB)
        {
            // Example: counts 2 and 5 give -3, so the entry with count 2 sorts first; equal counts
            // give 0.
            return fuelInfoA.SupplementCount - fuelInfoB.SupplementCount;
        }
        #endregion

        #region GuildFleet
        /// <summary>
        /// Fills the cooldown table keyed by the integer value of each fleet operation type.
        /// Assigning through the indexer replaces existing entries, so calling this again resets
        /// all ten.
        /// </summary>
        public void Initialize_GuildFleetOperationCdInfo()
        {
            // Four operations get 3.0: formation type, manual-join setting, members jumping and
            // members using a stargate. The other six get 0.2.
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.SetFormationType] = new GuildFleetOperationCDInfo(GuildFleetOperationType.SetFormationType, 3.0f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.SetFormationActive] = new GuildFleetOperationCDInfo(GuildFleetOperationType.SetFormationActive, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.SetAllowToJoinFleetManual] = new GuildFleetOperationCDInfo(GuildFleetOperationType.SetAllowToJoinFleetManual, 3.0f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.KickOut] = new GuildFleetOperationCDInfo(GuildFleetOperationType.KickOut, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.SetCommander] = new GuildFleetOperationCDInfo(GuildFleetOperationType.SetCommander, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.SetInternalPosition] = new GuildFleetOperationCDInfo(GuildFleetOperationType.SetInternalPosition, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.Retire] = new GuildFleetOperationCDInfo(GuildFleetOperationType.Retire, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.TransferPosition] = new GuildFleetOperationCDInfo(GuildFleetOperationType.TransferPosition, 0.2f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.MembersJumping] = new GuildFleetOperationCDInfo(GuildFleetOperationType.MembersJumping, 3.0f);
            m_fleetOperationCdInfoDic[(int)GuildFleetOperationType.MembersUseStargate] = new GuildFleetOperationCDInfo(GuildFleetOperationType.MembersUseStargate, 3.0f);
        }

        public bool IsGuildFleetDSInitialized()
        {
            return m_guildFleetDSInitialized;
        }
        
        /// <summary>
        /// Stores the player's fleet id and, if it is non-zero, that fleet's detail data with its
        /// basic-info and member-info version numbers.
        /// </summary>
        public void InitGuildFleetDS(UInt64 fleetId 
            , UInt32 basicInfoVersion
            , UInt32 memberInfoVersion
           , GuildFleetInfo fleetInfo
            , List<GuildFleetMemberDynamicInfo> fleetMemberDynamicInfoList)
        {
            // The fleet id is stored even when it is 0, which records that the player has no
            // fleet.
            m_guildPlayerDC.UpdateSelfFleetId(fleetId);
            if(fleetId != 0)
            {
                // Skipped for fleet id 0, so fleetInfo and the member list are ignored in that
                // case.
                AddOrUpdateGuildFleetDetailInfo(basicInfoVersion, memberInfoVersion, fleetInfo, fleetMemberDynamicInfoList);
            }
            // Set only after the id and details are stored, so IsGuildFleetDSInitialized reports
            // true only once this data is in place.
            m_guildFleetDSInitialized = true;
        }
        
        /// <summary>
        /// Exposes the stored list itself rather than a copy, so changes by callers affect the
        /// shared state.
        /// </summary>
        public List<GuildFleetSimpleInfo> GetGuildFleetSimpleInfoList
        {
            get
            {
                return m_guildFleetSimpleInfoList;
            }
        }

        /// <summary>
        /// When no info is found for the fleet id, manual joining is reported as allowed.
        /// </summary>
        public bool IsGuildFleetAllowToJoinFleetManual(ulong fleetId)
        {
            var fleetInfo = GetGuildFleetInfo(fleetId);
            if (fleetInfo != null)
            {
                return fleetInfo.m_allowToJoinFleetManual;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the fleet's formation config id, or 0 when no info is found for the fleet id.
        /// </summary>
        public int GetGuildFleetFormationType(ulong fleetId)
        {
            var fleetInfo = GetGuildFleetInfo(fleetId);
            if (fleetInfo != null)
            {
                return fleetInfo.m_formationConfId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the fleet's stored formation-active flag, or false when no info is found for the
        /// fleet id.
        /// </summary>
        public bool GetGuildFleetIsFormationActive(ulong fleetId)
        {
            var fleetInfo = GetGuildFleetInfo(fleetId);
            if (fleetInfo != null)
            {
                return fleetInfo.m_isFormationActive;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}

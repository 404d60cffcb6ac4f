// Stand-in for the game server: the guild flag ship requests of one client connection.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildFlagShipHangarSimpleInfoReq -> GuildFlagShipHangarSimpleInfoAck: the flag ships the
    ///       guild's hangars hold and their slots (AccountStore.GuildHangarSlots)
    ///   GuildFlagShipHangarListReq, GuildFlagShipHangarDetialInfoReq -> GuildFlagShipHangarListAck,
    ///       GuildFlagShipHangarDetailInfoAck: the guild's hangars (one a solar system) with their
    ///       ships and the hangars' lock holder (AccountStore.ListFlagShipHangars)
    ///   GuildFlagShipHangarLockingReq -> GuildFlagShipHangarLockingAck: the hangars locked or unlocked
    ///   GuildFlagShipHangarUnpackShipReq, GuildFlagShipHangarPackShipReq -> their acks: a packed flag
    ///       ship of the guild store into a hangar slot, and back (AccountStore.UnpackFlagShip, PackFlagShip)
    ///   GuildFlagShipOptLogInfoReq -> GuildFlagShipOptLogInfoAck: the log entries newer than the client's
    ///   GuildFlagShipRenameReq, GuildFlagShipHangarShipSupplementFuelReq, ...CaptainRegisterReq,
    ///       ...CaptainUnregisterReq, ...AddModuleEquip2SlotReq, ...RemoveModuleEquip2SlotReq -> their
    ///       acks: a hangar's flag ship renamed, refuelled from the guild store's fuel packages, its
    ///       captain registered or taken off, a module of the store put into or taken out of a
    ///       low slot (AccountStore.RenameFlagShip ... RemoveFlagShipModule, the client's checks)
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildFlagShip(object msg, DateTime now)
        {
            AccountStore.Guild guild;
            switch (msg)
            {
                case GuildFlagShipHangarSimpleInfoReq _:
                    MemberGuild(out guild);
                    var ack = new GuildFlagShipHangarSimpleInfoAck { HangarSlotCount = guild != null ? m_store.GuildHangarSlots(guild, now) : 0 };
                    ack.FlagShipCount = guild != null ? m_store.ListFlagShipHangars(guild, now).Sum(h => h.ShipList.Count) : 0;
                    m_log(string.Format("{0}: GuildFlagShipHangarSimpleInfoReq -> {1} flag ships, {2} hangar slots", m_name, ack.FlagShipCount, ack.HangarSlotCount));
                    Send(ack);
                    return true;
                case GuildFlagShipHangarListReq _:
                    var list = new GuildFlagShipHangarListAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        list.HangarDetailInfoList.AddRange(m_store.ListFlagShipHangars(guild, now));
                        list.HangarLockMasterUserId = guild.HangarLockMaster;
                    }
                    m_log(string.Format("{0}: GuildFlagShipHangarListReq -> {1}, {2} hangars{3}", m_name, list.Result, list.HangarDetailInfoList.Count,
                        string.Concat(list.HangarDetailInfoList.Select(h => string.Format(", solar system {0} level {1} with {2} ships", h.SolarSystemId, h.BuildingLevel, h.ShipList.Count)))));
                    Send(list);
                    return true;
                case GuildFlagShipHangarDetialInfoReq req:
                    var detail = new GuildFlagShipHangarDetailInfoAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        detail.HangarDetailInfo = m_store.ListFlagShipHangars(guild, now).Find(h => req.HangarVersionInfo != null && h.SolarSystemId == req.HangarVersionInfo.SolarSystemId);
                        detail.HangarLockMasterUserId = guild.HangarLockMaster;
                        detail.Result = detail.HangarDetailInfo != null ? 0 : ErrorCode.ErrCodeGuildFlagShipHangarNotFound;
                    }
                    m_log(string.Format("{0}: GuildFlagShipHangarDetialInfoReq -> {1}", m_name, detail.Result));
                    Send(detail);
                    return true;
                case GuildFlagShipHangarLockingReq req:
                    var locking = new GuildFlagShipHangarLockingAck { IsLocked = req.IsLocked, Result = m_store.LockFlagShipHangars(m_account, req.IsLocked) };
                    m_log(string.Format("{0}: GuildFlagShipHangarLockingReq {1} -> {2}", m_name, req.IsLocked ? "lock" : "unlock", locking.Result));
                    Send(locking);
                    return true;
                case GuildFlagShipHangarUnpackShipReq req:
                    ProGuildStoreItemInfo packed, unpacked;
                    var unpack = new GuildFlagShipHangarUnpackShipAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex, UnpackedItemIndex = -1 };
                    unpack.Result = m_store.UnpackFlagShip(m_account, req.InstanceId, req.HangarShipIndex, req.ShipSrcItemStoreIndex, now, out packed, out unpacked);
                    if (unpack.Result == 0)
                    {
                        unpack.ShipSrcItemInsId = packed.ItemInfo.InstanceId;
                        unpack.ShipUnpackedItemInsId = unpacked.ItemInfo.InstanceId;
                        unpack.UnpackedItemIndex = unpacked.Index;
                    }
                    m_log(string.Format("{0}: GuildFlagShipHangarUnpackShipReq hangar {1} slot {2} store item {3} -> {4}{5}", m_name, req.InstanceId, req.HangarShipIndex, req.ShipSrcItemStoreIndex, unpack.Result,
                        unpack.Result == 0 ? string.Format(", ship {0} from store item {1}", unpacked.ItemInfo.ConfigId, unpacked.Index) : string.Empty));
                    Send(unpack);
                    return true;
                case GuildFlagShipHangarPackShipReq req:
                    ProGuildStoreItemInfo shipItem, packedItem;
                    var pack = new GuildFlagShipHangarPackShipAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex };
                    pack.Result = m_store.PackFlagShip(m_account, req.InstanceId, req.HangarShipIndex, now, out shipItem, out packedItem);
                    if (pack.Result == 0)
                    {
                        pack.ShipItemIndex = packedItem.Index;
                        pack.ShipItemInsId = packedItem.ItemInfo.InstanceId;
                    }
                    m_log(string.Format("{0}: GuildFlagShipHangarPackShipReq hangar {1} slot {2} -> {3}{4}", m_name, req.InstanceId, req.HangarShipIndex, pack.Result,
                        pack.Result == 0 ? string.Format(", ship {0} packed into store item {1} ({2})", packedItem.ItemInfo.ConfigId, packedItem.Index, packedItem.ItemInfo.Count) : string.Empty));
                    Send(pack);
                    return true;
                case GuildFlagShipOptLogInfoReq req:
                    var logs = new GuildFlagShipOptLogInfoAck();
                    logs.Result = m_store.ListFlagShipLogs(m_account, req.LatestSeqId, logs.FlagShipOptLogInfo);
                    m_log(string.Format("{0}: GuildFlagShipOptLogInfoReq after {1} -> {2}, {3} entries{4}", m_name, req.LatestSeqId, logs.Result, logs.FlagShipOptLogInfo.Count,
                        string.Concat(logs.FlagShipOptLogInfo.Select(l => string.Format(", {0} {1}", (GuildFlagShipOptLogType)l.LogType, l.Content.Count > 1 ? l.Content[1].P1 : string.Empty)))));
                    Send(logs);
                    return true;
                case GuildFlagShipRenameReq req:
                    var renamed = new GuildFlagShipRenameAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex, ShipName = req.ShipName };
                    renamed.Result = m_store.RenameFlagShip(m_account, req.InstanceId, req.HangarShipIndex, req.ShipName, now);
                    m_log(string.Format("{0}: GuildFlagShipRenameReq hangar {1} slot {2} \"{3}\" -> {4}", m_name, req.InstanceId, req.HangarShipIndex, req.ShipName, renamed.Result));
                    Send(renamed);
                    return true;
                case GuildFlagShipHangarShipSupplementFuelReq req:
                    var fuel = new GuildFlagShipHangarShipSupplementFuelAck { InstanceId = req.InstanceId };
                    fuel.Result = m_store.SupplementFlagShipFuel(m_account, req.InstanceId, req.HangarShipSupplementFuelInfoList, now);
                    if (fuel.Result == 0)
                    {
                        fuel.HangarShipSupplementFuelInfoList.AddRange(req.HangarShipSupplementFuelInfoList);
                    }
                    m_log(string.Format("{0}: GuildFlagShipHangarShipSupplementFuelReq hangar {1}{2} -> {3}", m_name, req.InstanceId,
                        string.Concat(req.HangarShipSupplementFuelInfoList.Select(f => string.Format(", slot {0} {1:+0;-0}", f.HangarShipIndex, f.SupplementCount))), fuel.Result));
                    Send(fuel);
                    return true;
                case GuildFlagShipHangarShipCaptainRegisterReq req:
                    var register = new GuildFlagShipHangarShipCaptainRegisterAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex };
                    register.Result = m_store.RegisterFlagShipCaptain(m_account, req.InstanceId, req.HangarShipIndex, now);
                    m_log(string.Format("{0}: GuildFlagShipHangarShipCaptainRegisterReq hangar {1} slot {2} -> {3}", m_name, req.InstanceId, req.HangarShipIndex, register.Result));
                    Send(register);
                    return true;
                case GuildFlagShipHangarShipCaptainUnregisterReq req:
                    var unregister = new GuildFlagShipHangarShipCaptainUnregisterAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex };
                    unregister.Result = m_store.UnregisterFlagShipCaptain(m_account, req.InstanceId, req.HangarShipIndex, now);
                    m_log(string.Format("{0}: GuildFlagShipHangarShipCaptainUnregisterReq hangar {1} slot {2} -> {3}", m_name, req.InstanceId, req.HangarShipIndex, unregister.Result));
                    Send(unregister);
                    return true;
                case GuildFlagShipHangarShipAddModuleEquip2SlotReq req:
                    var add = new GuildFlagShipHangarShipAddModuleEquip2SlotAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex, EquipSlotIndex = req.EquipSlotIndex };
                    add.Result = m_store.AddFlagShipModule(m_account, req, add, now);
                    m_log(string.Format("{0}: GuildFlagShipHangarShipAddModuleEquip2SlotReq hangar {1} slot {2} module slot {3} store item {4} -> {5}", m_name, req.InstanceId, req.HangarShipIndex, req.EquipSlotIndex, req.SrcEquipItemIndex, add.Result));
                    Send(add);
                    return true;
                case GuildFlagShipHangarShipRemoveModuleEquip2SlotReq req:
                    var remove = new GuildFlagShipHangarShipRemoveModuleEquip2SlotAck { InstanceId = req.InstanceId, HangarShipIndex = req.HangarShipIndex, EquipSlotIndex = req.EquipSlotIndex };
                    remove.Result = m_store.RemoveFlagShipModule(m_account, req, remove, now);
                    m_log(string.Format("{0}: GuildFlagShipHangarShipRemoveModuleEquip2SlotReq hangar {1} slot {2} module slot {3} -> {4}", m_name, req.InstanceId, req.HangarShipIndex, req.EquipSlotIndex, remove.Result));
                    Send(remove);
                    return true;
            }
            return false;
        }
    }
}

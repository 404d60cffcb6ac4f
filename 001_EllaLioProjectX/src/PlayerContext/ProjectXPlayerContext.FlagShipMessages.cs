/*
 * Handles server acknowledgements for guild flagship actions: fuel supplement, captain register
 * and unregister, rename, the operation-log fetch and the hangar summary. The handlers that change
 * local data first check that the ack's Result equals ErrorCodes.OK, and only then write the
 * change into m_lbGuild, so local guild data follows only server-confirmed actions. Each handler
 * then raises its matching event whether the action succeeded or not, so subscribers can also
 * react to failures. A private helper copies a guild store item into a ProItemInfo protocol
 * structure.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using UnityEngine;
using EllaLio.Utils;
namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        private void OnGuildFlagShipHangarShipSupplementFuelAck(GuildFlagShipHangarShipSupplementFuelAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarShipSupplementFuelAck msg.Result = {0}", ack.Result));
            // res starts as the server's result, so a server-side failure skips the loop and is
            // passed on unchanged. When the server says OK, local failures can still replace it;
            // for example, if entries fail with codes 5 and then 7, subscribers receive 5.
            var res = ack.Result;
            if(res == (int)ErrorCodes.OK)
            {
                foreach (var flagShipInfo in ack.HangarShipSupplementFuelInfoList)
                {
                    // The first entry that fails sets the code sent to the UI, and later
                    // successes do not clear it. Every entry is still tried after a failure.
                    int errCode;
                    // ChangeFlagShipFuel applies one hangar ship's refuel to the local guild data.
                    // It locates the ship by the flagship instance and hangar index, and the fuel
                    // by its instance id and index. If it fails, it reports the reason through
                    // errCode.
                    var result = m_lbGuild.ChangeFlagShipFuel(ack.InstanceId, flagShipInfo.HangarShipIndex, flagShipInfo.FuelInstanceId, flagShipInfo.FuelIndex, flagShipInfo.SupplementCount, out errCode);
                    if (!result)
                    {
                        Debug.LogError(string.Format("OnGuildFlagShipHangarShipSupplementFuelAck failed!, AddFlagShipFuel errCode = {0}",errCode));
                        if (res == (int)ErrorCodes.OK)
                        {
                            res = errCode;
                        }
                    }
                }
            }
            // The null check skips raising the event when nobody has subscribed. The event still
            // fires on failure, so listeners always get a result code.
            if (EventOnGuildFlagShipHangarShipSupplementFuelAck != null)
            {
                EventOnGuildFlagShipHangarShipSupplementFuelAck(res);
            }
        }
        private void OnGuildFlagShipHangarShipCaptainRegisterAck(GuildFlagShipHangarShipCaptainRegisterAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarShipCaptainRegisterAck msg.Result = {0}", ack.Result));
            if (ack.Result == (int)ErrorCodes.OK)
            {
                // The driver is recorded locally only after the server confirms it. The event
                // below receives the raw server result in either case.
                m_lbGuild.RegisterFlagShipDriver(ack.InstanceId, ack.HangarShipIndex);
            }
            if (EventOnGuildFlagShipHangarShipCaptainRegisterAck != null)
            {
                EventOnGuildFlagShipHangarShipCaptainRegisterAck(ack.Result);
            }
        }
        private void OnGuildFlagShipHangarShipCaptainUnregisterAck(GuildFlagShipHangarShipCaptainUnregisterAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipHangarShipCaptainUnregisterAck msg.Result = {0}", ack.Result));
            if (ack.Result == (int)ErrorCodes.OK)
            {
                // Same pattern as registration: the local driver for this hangar index is cleared
                // only when the result is OK.
                m_lbGuild.UnregisterFlagShipDriver(ack.InstanceId, ack.HangarShipIndex);
            }
            if (EventOnGuildFlagShipHangarShipCaptainUnrgisterAck != null)
            {
                EventOnGuildFlagShipHangarShipCaptainUnrgisterAck(ack.Result);
            }
        }
        private void OnGuildFlagShipRenameAck(GuildFlagShipRenameAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipRenameAck msg.Result = {0}", ack.Result));
            if (ack.Result == (int)ErrorCodes.OK)
            {
                // The name stored locally is the one carried in the ack.
                m_lbGuild.UpdateFlagShipName(ack.InstanceId, ack.HangarShipIndex, ack.ShipName);
            }

            if (EventOnGuildFlagShipRenameAck != null)
            {
                EventOnGuildFlagShipRenameAck(ack.Result);
            }
        }
        private void OnGuildFlagShipOptLogInfoAck(GuildFlagShipOptLogInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildFlagShipOptLogInfoAck msg.Result = {0}", ack.Result));
            if (ack.Result == (int)ErrorCodes.OK)
            {
                // Every protocol log entry is converted to GuildFlagShipOptLogInfo, and the whole
                // list is handed to m_lbGuild in one call. An ack with no entries still sends an
                // empty list.
                List<GuildFlagShipOptLogInfo> list = new List<GuildFlagShipOptLogInfo>();
                foreach (var flagShipOpLogcInfo in ack.FlagShipOptLogInfo)
                {
                    list.Add(CommonLogicUtil.Convert2GuildFlagShipOptLogInfo(flagShipOpLogcInfo));
                }
                m_lbGuild.UpdateGuildFlagShipOptLogInfoList(list);
            }
            if (EventOnGuildFlagShipOptLogInfoAck != null)
            {
                EventOnGuildFlagShipOptLogInfoAck(ack.Result);
            }
        }
        private void OnGuildFlagShipHangarSimpleInfoAck(GuildFlagShipHangarSimpleInfoAck ack)
        {
            // This ack has no Result check and changes no local data. It only forwards the
            // flagship count and the hangar slot count to subscribers.
            Debug.Log("OnGuildFlagShipHangarSimpleInfoAck");
            if (EventOnGuildFlagShipHangarSimpleInfoAck != null)
            {
                EventOnGuildFlagShipHangarSimpleInfoAck(ack.FlagShipCount, ack.HangarSlotCount);
            }
        }
        
        /// <summary>
        /// Most of these events pass the ack's result code as their first argument.
        /// EventOnGuildFlagShipHangarSimpleInfoAck is the exception: it passes the flagship count
        /// and the hangar slot count instead.
        /// </summary>
        public event Action<int> EventOnGuildFlagShipHangarDetailInfoAck;
        public event Action<int> EventOnGuildFlagShipHangarListAck;
        public event Action<int> EventOnGuildFlagShipHangarLockingAck;
        public event Action<int> EventOnGuildFlagShipHangarUnpackShipAck;
        public event Action<int> EventOnGuildFlagShipHangarPackShipAck;
        public event Action<int, bool> EventOnGuildFlagShipHangarShipAddModuleEquip2SlotAck;
        public event Action<int, bool> EventGuildFlagShipHangarShipRemoveModuleEquip2SlotAck;
        public event Action<int> EventOnGuildFlagShipHangarShipSupplementFuelAck;
        public event Action<int> EventOnGuildFlagShipHangarShipCaptainRegisterAck;
        public event Action<int> EventOnGuildFlagShipHangarShipCaptainUnrgisterAck;
        public event Action<int> EventOnGuildFlagShipRenameAck;
        public event Action<int> EventOnGuildFlagShipOptLogInfoAck;
        public event Action<int, int> EventOnGuildFlagShipHangarSimpleInfoAck;

        /// <summary>
        /// Looks up a guild store item by its store index and copies its type, config id, count and
        /// instance id into a new ProItemInfo. It returns null when no item exists at that index,
        /// so callers must check for null.
        /// </summary>
        private ProItemInfo GetProItemInfoFromGuildByStoreItemIndex(int guildStoreIndex)
        {
            ProItemInfo result = null;
            var item = m_lbGuild.GetGuildItemByStoreItemIndex(guildStoreIndex);
            if (item != null)
            {
                result = new ProItemInfo { 
                    ItemType = (int)item.GetItemType(),
                    ConfigId = item.GetConfId(),
                    Count = item.GetItemCount(),
                    InstanceId = item.GetInstanceId()
                };
            }
            return result;
        }
    }
}

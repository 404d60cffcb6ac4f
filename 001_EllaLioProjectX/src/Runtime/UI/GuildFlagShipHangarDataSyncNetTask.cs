/*
 * Wraps guild flagship hangar requests as network transaction tasks. Each task attaches its ack
 * handlers to the player context in RegisterNetworkEvent, sends in StartNetWorking, and detaches
 * in UnregisterNetworkEvent. The sync task can send up to four requests: item store, hangar list,
 * one hangar's detail and occupied solar systems. It stops when every part asked for has acked
 * with 0, or as soon as any ack reports a nonzero result. The single-request tasks keep whatever
 * result their one ack carries and stop on it, success or not.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Syncs guild hangar data by sending several requests at once and tracking each reply with its
    /// own completion flag. A caller reads Result after the task stops: 0 means every requested
    /// part acked successfully, anything else is the first failing ack or a local check's code.
    /// </summary>
    public class GuildFlagShipHangarDataSyncNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Only the parts asked for are synced: the parts left out count as complete from the
        /// start. A hangar instance id of 0 asks for no hangar's detail.
        /// </summary>
        public GuildFlagShipHangarDataSyncNetTask(bool getAllHangarInfo, bool getGuildStoreInfo = false, ulong hangarInstanceId = 0)
            : base(10f, true, false, false)
        {
            m_getAllHangarComplete = !getAllHangarInfo;
            m_getGuildStoreInfoComplete = !getGuildStoreInfo;
            m_singleHangarInstanceId = hangarInstanceId;
            // No parameter sets the occupied solar system flag, so that request is sent every
            // time. Example: new GuildFlagShipHangarDataSyncNetTask(false) marks the list, store
            // and detail parts done, and only the occupy request goes out.
            m_getHangarInfoComplete = hangarInstanceId == 0;
        }

        /// <summary>
        /// All four handlers are attached whatever parts were asked for, so any ack of these kinds
        /// that the player context raises while attached overwrites m_result.
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // With no player context nothing is attached, and StartNetWorking then returns false
            // before sending.
            if (pc != null)
            {
                pc.EventOnGuildFlagShipHangarDetailInfoAck += OnGuildFlagShipHangarDetailInfoAck;
                pc.EventOnGuildFlagShipHangarListAck += OnGuildFlagShipHangarListAck;
                pc.EventOnGuildItemStoreInfoAck += OnGuildGuildItemStoreInfoAck;
                pc.EventOnGuildOccupiedSolarSystemInfoAck += OnGuildOccupiedSolarSystemInfoAck;
            }
        }


        /// <summary>
        /// Detaches the same four handlers that RegisterNetworkEvent attached, behind the same null
        /// check.
        /// </summary>
        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFlagShipHangarDetailInfoAck -= OnGuildFlagShipHangarDetailInfoAck;
                pc.EventOnGuildFlagShipHangarListAck -= OnGuildFlagShipHangarListAck;
                pc.EventOnGuildItemStoreInfoAck -= OnGuildGuildItemStoreInfoAck;
                pc.EventOnGuildOccupiedSolarSystemInfoAck -= OnGuildOccupiedSolarSystemInfoAck;
            }
        }



        private bool m_getAllHangarComplete = false;

        private bool m_getGuildStoreInfoComplete = false;

        private bool m_getHangarInfoComplete = false;

        /// <summary>
        /// Starts false in every case, because the constructor has no way to skip this part.
        /// </summary>
        private bool m_getGuildOccupyInfoComplete = false;

        /// <summary>
        /// Returning false means a send failed. Returning true with m_result set and Stop already
        /// called reports a local failure through Result instead. Requests go out in a fixed order:
        /// store, list, detail, occupy.
        /// </summary>
        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            if (pc == null)
            {
                return false;
            }
            if (IsAllReqComplete())
            {
                m_result = 0;
                Stop();
                return true;
            }
            // The store request is sent before the guild check below, so it goes out even when the
            // player has no guild.
            if (!m_getGuildStoreInfoComplete)
            {
                bool ret = pc.SendGuildItemStoreInfoReq(true);
                if (!ret)
                {
                    return false;
                }
            }

            LogicBlockGuildClient logicBlockGuild = pc.GetLBGuild();
            ulong guildId = logicBlockGuild.GetGuildId();
            // A guild id of 0 ends the task with the code -1800, and Result carries the failure
            // while the method reports a successful start. The store request may already have been
            // sent by this point.
            if (guildId == 0)
            {
                m_result = -1800;
                Stop();
                return true;
            }
            if (!m_getAllHangarComplete)
            {
                // Builds one version entry per hangar in the guild's local list, so the server can
                // compare versions. If the local list is empty, an empty list is sent.
                List<ProGuildFlagShipHangarVersionInfo> hangarIdList = new List<ProGuildFlagShipHangarVersionInfo>();
                foreach (var item in logicBlockGuild.GetAllFlagShipHangarList())
                {
                    hangarIdList.Add(CreateProGuildFlagShipHangarVersionInfoFromHangarInfo(item));
                }
                bool ret = pc.SendGuildFlagShipHangarListReq(hangarIdList);
                if (!ret)
                {
                    return false;
                }
            }

            if (!m_getHangarInfoComplete)
            {
                // The single hangar must already be in the guild's local data, because its
                // versions are read from there.
                IGuildFlagShipHangarDataContainer hangarInfo = logicBlockGuild.GetGuildFlagShipHangarById(m_singleHangarInstanceId);
                if (hangarInfo == null)
                {
                    // A hangar that is not found ends the task with -3001. Store or list requests
                    // sent earlier in this call are not taken back.
                    m_result = -3001;
                    Stop();
                    return true;
                }
                bool ret = pc.SendGuildFlagShipHangarDetialInfoReq(CreateProGuildFlagShipHangarVersionInfoFromHangarInfo(hangarInfo));
                if (!ret)
                {
                    return false;
                }
            }

            if (!m_getGuildOccupyInfoComplete)
            {
                // The occupy request goes last, and whether it sent becomes the start result.
                return pc.SendGuildOccupiedSolarSystemInfoReq();
            }

            return true;
        }

        /// <summary>
        /// Shared ack pattern: a nonzero result stops the task at once and keeps that code. A zero
        /// marks this part done and stops the task only when all four parts are done, leaving
        /// m_result at 0.
        /// </summary>
        private void OnGuildFlagShipHangarListAck(int result)
        {
            m_result = result;
            if (m_result != 0)
            {
                Stop();
                return;
            }
            m_getAllHangarComplete = true;
            if (IsAllReqComplete())
            {
                Stop();
            }
        }


        /// <summary>
        /// Same pattern as the list ack, for the single hangar's detail.
        /// </summary>
        private void OnGuildFlagShipHangarDetailInfoAck(int result)
        {
            m_result = result;
            if (m_result != 0)
            {
                Stop();
                return;
            }
            m_getHangarInfoComplete = true;
            if (IsAllReqComplete())
            {
                Stop();
            }
        }

        /// <summary>
        /// Same pattern, for the guild item store info.
        /// </summary>
        private void OnGuildGuildItemStoreInfoAck(int result)
        {
            m_result = result;
            if (m_result != 0)
            {
                Stop();
                return;
            }
            m_getGuildStoreInfoComplete = true;
            if (IsAllReqComplete())
            {
                Stop();
            }
        }

        /// <summary>
        /// Same pattern, for the occupied solar systems. Since that flag always starts false, this
        /// ack is always needed before the task can finish successfully.
        /// </summary>
        private void OnGuildOccupiedSolarSystemInfoAck(int result)
        {
            m_result = result;
            if (m_result != 0)
            {
                Stop();
                return;
            }
            m_getGuildOccupyInfoComplete = true;
            if (IsAllReqComplete())
            {
                Stop();
            }
        }



        /// <summary>
        /// Starts at 0, unlike the other tasks' int.MinValue, so a Result of 0 alone does not show
        /// that any ack arrived.
        /// </summary>
        private int m_result = 0;
        /// <summary>
        /// Read-only here; the single-request tasks below also let callers set it.
        /// </summary>
        public int Result
        {
            get
            {
                return m_result;
            }
        }

        /// <summary>
        /// True only when all four flags are set. Example: constructed with (true, false, 0), the
        /// list and occupy acks must both arrive with 0 before this holds.
        /// </summary>
        private bool IsAllReqComplete()
        {
            return m_getAllHangarComplete && m_getGuildStoreInfoComplete && m_getHangarInfoComplete && m_getGuildOccupyInfoComplete ;
        }

        /// <summary>
        /// Builds the version record used by both the list and the detail requests: the basic info
        /// version, the slot list version and the solar system id from the hangar's read-only basic
        /// info. The info passed in must not be null.
        /// </summary>
        private ProGuildFlagShipHangarVersionInfo CreateProGuildFlagShipHangarVersionInfoFromHangarInfo(IGuildFlagShipHangarDataContainer info)
        {
            return new ProGuildFlagShipHangarVersionInfo
            {
                BasicInfoVersion = info.GetBasicInfoVersion(),
                ShipHangarSlotListVersion = info.GetShipHangarSlotListVersion(),
                SolarSystemId = info.GetReadOnlyBasicInfo().m_solarSystemId,
            };
        }

        /// <summary>
        /// Read only by StartNetWorking, where it is used to look up the cached hangar for the
        /// detail request.
        /// </summary>
        private ulong m_singleHangarInstanceId = 0;
    }

    /// <summary>
    /// Sends one lock or unlock request for the guild hangar and keeps the ack's result. Unlike the
    /// sync task, this and the tasks below cast and use the player context without a null check.
    /// </summary>
    public class GuildFlagShipHangarLockingReqNetTask : NetWorkTransactionTask
    {
        private bool m_isLock;

        private int m_result;

        public GuildFlagShipHangarLockingReqNetTask(bool isLock) : base(10, true, false, false)
        {
            // int.MinValue marks that no ack has arrived yet, which keeps it apart from a server
            // result of 0.
            m_result = int.MinValue;
            m_isLock = isLock;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarLockingAck += this.OnGuildFlagShipHangarLockingAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarLockingAck -= this.OnGuildFlagShipHangarLockingAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // Whether the request was sent becomes the start result; the lock flag is passed
            // unchanged.
            return pc.SendGuildFlagShipHangarLockingReq(this.m_isLock);
        }

        /// <summary>
        /// Any result, 0 or not, ends the task; the caller tells success from failure by reading
        /// Result.
        /// </summary>
        private void OnGuildFlagShipHangarLockingAck(int result)
        {
        this.m_result = result;
        this.Stop();
        }

        /// <summary>
        /// The setter lets a caller overwrite the stored code, for example to reset it before
        /// reusing the task.
        /// </summary>
        public int Result
        {
            get
            {
                return this.m_result;
            }

            set
            {
                this.m_result = value;
            }
        }

    }

    /// <summary>
    /// Sends one pack-ship request for a hangar slot and keeps the ack's result in Result.
    /// </summary>
    public class GuildFlagShipHangarPackShipReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanceId;

        private int m_slotIndex;

        private int m_shipStoreItemIndex;

        private int m_result;

        public GuildFlagShipHangarPackShipReqNetTask(ulong hangarInstanceId, int slotIndex, int shipStoreItemIndex) : base(10, true, false, false)
        {
            // Stays at int.MinValue until the ack arrives.
            m_result = int.MinValue;
            m_shipHangarInstanceId = hangarInstanceId;
            m_slotIndex = slotIndex;
            m_shipStoreItemIndex = shipStoreItemIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarPackShipAck += this.OnGuildFlagShipHangarPackShipAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarPackShipAck -= this.OnGuildFlagShipHangarPackShipAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The hangar id, slot index and store item index are passed in the same order the
            // constructor took them.
            return pc.SendGuildFlagShipHangarPackShipReq(this.m_shipHangarInstanceId,this.m_slotIndex, this.m_shipStoreItemIndex);
        }

        private void OnGuildFlagShipHangarPackShipAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }

    }

    /// <summary>
    /// Sends one request to move a module equipped on a hangar ship into a slot, and keeps the
    /// ack's result.
    /// </summary>
    public class GuildFlagShipHangarShipRemoveModuleEquip2SlotReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanseId;

        private int m_shipSlotIndex;

        private int m_equipSlotIndex;

        private int m_shipStoreItemIndex;

        private int m_equipSlotItemIndex;

        private int m_result;

        /// <summary>
        /// The fields are declared in a different order from these parameters. StartNetWorking
        /// sends them in parameter order: hangar id, ship slot, ship store item, equip slot, equip
        /// item store index.
        /// </summary>
        public GuildFlagShipHangarShipRemoveModuleEquip2SlotReqNetTask(ulong shipHangarInstanseId, int shipSlotIndex,
            int hangarShipStoreItemIndex, int equipSlotIndex, int equipItemStoreIndex) : base(10, true, false, false)
        {
            m_result = int.MinValue;
            m_shipHangarInstanseId = shipHangarInstanseId;
            m_shipSlotIndex = shipSlotIndex;
            m_equipSlotIndex = equipSlotIndex;
            m_shipStoreItemIndex = hangarShipStoreItemIndex;
            // equipItemStoreIndex is stored under the field name m_equipSlotItemIndex.
            m_equipSlotItemIndex = equipItemStoreIndex;

        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventGuildFlagShipHangarShipRemoveModuleEquip2SlotAck += this.OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventGuildFlagShipHangarShipRemoveModuleEquip2SlotAck -= this.OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            return pc.SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq(this.m_shipHangarInstanseId, this.m_shipSlotIndex, this.m_shipStoreItemIndex, this.m_equipSlotIndex, this.m_equipSlotItemIndex);
        }

        /// <summary>
        /// Only the result is kept; the isStoreContexChanged flag is not used here.
        /// </summary>
        private void OnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck(int result, bool isStoreContexChanged)
        {
        this.m_result = result;
        this.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }

            set
            {
                this.m_result = value;
            }
        }
    }

    /// <summary>
    /// Sends one fuel-supplement request for a hangar with a list of per-ship fuel entries, and
    /// keeps the ack's result.
    /// </summary>
    public class GuildFlagShipHangarShipSupplementFuelReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanseId;

        private List<ProGuildFlagShipHangarShipSupplementFuelInfo> m_fuelSupplementInfoList;

        private int m_result;

        public GuildFlagShipHangarShipSupplementFuelReqNetTask(ulong shipHangarInstanseId, List<ProGuildFlagShipHangarShipSupplementFuelInfo> fuelSupplementInfoList) : base(10, true, false, false)
        {
            m_result = int.MinValue;
            m_shipHangarInstanseId = shipHangarInstanseId;
            // Keeps a reference to the caller's list, not a copy, so changes made to it before
            // StartNetWorking runs are what get passed to the send.
            m_fuelSupplementInfoList = fuelSupplementInfoList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarShipSupplementFuelAck += this.OnGuildFlagShipHangarShipSupplementFuelAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarShipSupplementFuelAck -= this.OnGuildFlagShipHangarShipSupplementFuelAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // Whether the request was sent becomes the start result.
            return pc.SendGuildFlagShipHangarShipSupplementFuelReq(this.m_shipHangarInstanseId, this.m_fuelSupplementInfoList);
        }

        private void OnGuildFlagShipHangarShipSupplementFuelAck(int result)
        {
        this.m_result = result;
        this.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }

            set
            {
                this.m_result = value;
            }
        }
    }

    /// <summary>
    /// Sends one captain-register request for a ship slot in a hangar, and keeps the ack's result.
    /// </summary>
    public class GuildFlagShipHangarShipCaptainRegisterReqNetTask : NetWorkTransactionTask
    {
        private ulong m_shipHangarInstanseId;

        private int m_shipSlotIndex;

        private int m_result;

        public GuildFlagShipHangarShipCaptainRegisterReqNetTask(ulong shipHangarInstanseId, int shipSlotIndex) : base(10, true, false, false)
        {
            m_result = int.MinValue;
            m_shipHangarInstanseId = shipHangarInstanseId;
            m_shipSlotIndex = shipSlotIndex;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarShipCaptainRegisterAck += this.OnGuildFlagShipHangarShipCaptainRegisterAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildFlagShipHangarShipCaptainRegisterAck -= this.OnGuildFlagShipHangarShipCaptainRegisterAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The hangar id and slot index are passed as the constructor received them, and the
            // send result becomes the start result.
            return pc.SendGuildFlagShipHangarShipCaptainRegisterReq(this.m_shipHangarInstanseId, this.m_shipSlotIndex);
        }

        /// <summary>
        /// Any result, 0 or not, ends the task; until the ack arrives, Result keeps int.MinValue.
        /// </summary>
        private void OnGuildFlagShipHangarShipCaptainRegisterAck(int result)
        {
        this.m_result = result;
        this.Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
    }
}

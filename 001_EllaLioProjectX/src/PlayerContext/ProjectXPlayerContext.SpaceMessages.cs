using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The player's ship arriving in space, the objects entering and leaving its view, and the
    /// teleports between solar systems.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<SpaceObjectSyncNtf> EventOnSpaceObjectSyncNtf;

        /// <summary>
        /// The teleport's effect and the object it heads for.
        /// </summary>
        public event Action<TeleportEffect, uint> EventOnSolarSystemTeleportPrepareNtf;

        /// <summary>
        /// True when the jump returns the ship to its mother ship, so the scene stays up.
        /// </summary>
        public event Action<bool> EventOnSolarSystemTeleportStartNtf;

        /// <summary>
        /// The error code of the failed teleport.
        /// </summary>
        public event Action<int> EventOnSelfSpaceShipTeleportFailed;

        // The last SpaceEnterNtf: the in-space values of the ship that SpaceSelfEnterNtf places.
        private SpaceEnterNtf m_spaceEnterNtf;

        /// <summary>
        /// The ship is in space: the character takes the solar system and the ship, and a ship
        /// that comes out of a station leaves the station context behind.
        /// </summary>
        public void OnSpaceEnterNtf(SpaceEnterNtf ntf)
        {
            bool isLeaveStation = !m_lbCharacter.IsInSpace();
            m_spaceEnterNtf = ntf;
            Debug.Log(string.Format("OnSpaceEnterNtf SolarSystemId:{0} ShipInstanceId:{1} isLeaveStation:{2}", ntf.SolarySystemId, ntf.ShipInstanceId, isLeaveStation));
            if (isLeaveStation)
            {
                m_lbStationContext.OnLeaveStation(true);
                m_currSpaceStationContext = null;
            }
            UpdateLastSolarSystemId(ntf.SolarySystemId);
            m_lbCharacter.UpdateIsInSpace(true);
            m_lbCharacter.UpdateSolarSystemId(ntf.SolarySystemId);
            m_lbCharacter.UpdateCurrShipInstanceId(ntf.ShipInstanceId);
            EventOnSpaceEnterNtf?.Invoke(isLeaveStation);
        }

        /// <summary>
        /// The player's own ship appears in space: the client's copy of the solar system the
        /// SpaceEnterNtf named is built at the server's time, and the ship in it from its hangar
        /// data and that message's values, moving as the server's snapshot says.
        /// </summary>
        public void OnSpaceSelfEnterNtf(SpaceSelfEnterNtf ntf)
        {
            Debug.Log(string.Format("OnSpaceSelfEnterNtf ObjectId:{0} SolarSystemTime:{1}", ntf.ObjectId, ntf.SolarSystemTime));
            ClearSolarSystemContext();
            m_clientSolarSystem = CreateSolarSystem(CurrSolarSystemInfo, ntf.SolarSystemTime);
            if (m_clientSolarSystem == null)
            {
                Debug.LogError(string.Format("OnSpaceSelfEnterNtf: solar system {0} can not be built", CurrSolarSystemId));
                return;
            }
            var dc = new InSpaceSelfShipDataContainerDefault();
            dc.Initialize(GetLBShipHangars().GetPlayerShipDCByInstanceId(m_spaceEnterNtf.ShipInstanceId), m_spaceEnterNtf);
            var captain = new LBInSpaceShipPlayerCaptain(m_dsPlayerPropertiesBasic.m_propertiesBasicInfo, 0, 0, this,
                GetLBCharacterPVP().GetReadOnlyPlayerPVPInfo(), GetLBCharacterFaction().GetFactionCreditMap(), 0, 0,
                null, null);
            m_selfShip = CreateSelfSpaceShip(dc, ntf.ObjectId, ntf.ShipSnapshot.Basic.Location, ntf.ShipSnapshot.Basic.Rotation, captain, this);
            if (m_selfShip == null)
            {
                Debug.LogError(string.Format("OnSpaceSelfEnterNtf: ship {0} can not be built", m_spaceEnterNtf.ShipInstanceId));
                return;
            }
            m_selfShip.OnServerSyncMoveState(CommonLogicUtil.Convert2SimSpaceShipStateSnapshot(ntf.ShipSnapshot), ntf.SolarSystemTime);
            var diplomacy = GetLBDiplomacy() as LogicBlockDiplomacyClient;
            if (diplomacy != null)
            {
                diplomacy.RegEventOnTargetEnterIFF(m_selfShip);
                diplomacy.RegEventOnNeutralTargetChangeToEnemy(m_selfShip);
            }
        }

        /// <summary>
        /// An object has come into the ship's view and is in the client solar system now.
        /// </summary>
        public event Action<ProSpaceObjectEnterInfo> EventOnSpaceObjectEnterView;

        /// <summary>
        /// Objects entering and leaving the ship's view: the entering ones are built into the
        /// client solar system (a drop box with nothing in it is not), the leaving ones go at the
        /// end of its tick, and then the solar system task builds or drops their views.
        /// </summary>
        public void OnSpaceObjectSyncNtfRecv(SpaceObjectSyncNtf ntf)
        {
            if (m_clientSolarSystem != null)
            {
                uint syncTime = ((ILBSpaceContext)m_clientSolarSystem).GetCurrTime();
                foreach (ProSpaceObjectEnterInfo enterInfo in ntf.EnterList)
                {
                    if ((SpaceObjectType)enterInfo.SpaceObjectType == SpaceObjectType.SpaceObjectType_DropBox
                        && (enterInfo.DropBoxViewInfo == null || enterInfo.DropBoxViewInfo.DropItemList.Count == 0))
                    {
                        continue;
                    }
                    if (m_clientSolarSystem.GetObjectByObjId<ClientSpaceObject>(enterInfo.ObjectId) != null)
                    {
                        continue;
                    }
                    ClientSpaceObject spaceObj = CreateSpaceObject(enterInfo, syncTime);
                    if (spaceObj == null)
                    {
                        continue;
                    }
                    // What the server sends is what the self ship sees: its AOI takes it in.
                    if (m_selfShip != null)
                    {
                        m_selfShip.OnObjectEnterView(spaceObj);
                    }
                    if (EventOnSpaceObjectEnterView != null)
                    {
                        EventOnSpaceObjectEnterView(enterInfo);
                    }
                }
                foreach (uint objId in ntf.LeaveList)
                {
                    ClientSpaceObject spaceObj = m_clientSolarSystem.GetObjectByObjId<ClientSpaceObject>(objId);
                    if (m_selfShip != null && spaceObj != null)
                    {
                        m_selfShip.OnObjLeaveView(spaceObj);
                    }
                    m_clientSolarSystem.RemoveObjectOnTickEnd(objId);
                }
            }
            EventOnSpaceObjectSyncNtf?.Invoke(ntf);
        }

        /// <summary>
        /// The server's move state of ships in view: each ship's simulation takes it at the
        /// solar system's time of the sync.
        /// </summary>
        public void OnSpaceObjectMoveStateSyncNtf(SpaceObjectMoveStateSyncNtf ntf)
        {
            if (m_clientSolarSystem == null)
            {
                return;
            }
            foreach (ProSpaceObjectMoveStateSnapshot snapshot in ntf.SnapshotList)
            {
                var ship = m_clientSolarSystem.GetObjectByObjId<ClientSpaceShip>(snapshot.ObjectId);
                if (ship != null && snapshot.ShipSnapshot != null)
                {
                    ship.OnServerSyncMoveState(CommonLogicUtil.Convert2SimSpaceShipStateSnapshot(snapshot.ShipSnapshot), ntf.SolarSystemTime);
                }
            }
        }

        /// <summary>
        /// The server's sync events of ships in view (hits, flags, locks, launches): each ship
        /// takes its own at the solar system's time of the sync, then each is told the batch is done.
        /// </summary>
        public void OnSpaceObjectSyncEventNtf(SpaceObjectSyncEventNtf ntf)
        {
            if (m_clientSolarSystem == null)
            {
                return;
            }
            var ships = new List<ClientSpaceShip>();
            foreach (ProSynEventList4ObjInfo info in ntf.SyncEventList)
            {
                var ship = m_clientSolarSystem.GetObjectByObjId<ClientSpaceShip>(info.ObjectId);
                if (ship == null)
                {
                    continue;
                }
                ship.OnServerSyncEvent(ntf.SolarSystemTime, (SyncEventFlag)info.EventFlag, LogicBlockClientUtil.GetLBSyncEventOnHitInfoList(info),
                    LogicBlockClientUtil.GetLBSyncEventList(info, ship, m_clientSolarSystem));
                ships.Add(ship);
            }
            foreach (var ship in ships)
            {
                ship.PostServerSyncEvent();
            }
        }

        public void OnSolarSystemTeleportPrepareNtf(SolarSystemTeleportPrepareNtf ntf)
        {
            Debug.Log(string.Format("OnSolarSystemTeleportPrepareNtf TeleportEffect:{0} TargetObjId:{1}", ntf.TeleportEffect, ntf.TargetObjId));
            EventOnSolarSystemTeleportPrepareNtf?.Invoke((TeleportEffect)ntf.TeleportEffect, ntf.TargetObjId);
        }

        public void OnSolarSystemTeleportStartNtf(SolarSystemTeleportStartNtf ntf)
        {
            Debug.Log(string.Format("OnSolarSystemTeleportStartNtf ReturnMotherShip:{0}", ntf.ReturnMotherShip));
            EventOnSolarSystemTeleportStartNtf?.Invoke(ntf.ReturnMotherShip);
        }

        public void OnSpaceSelfTeleportFailNtf(SpaceSelfTeleportFailNtf ntf)
        {
            Debug.LogWarning(string.Format("OnSpaceSelfTeleportFailNtf FailedReason:{0}", ntf.FailedReason));
            EventOnSelfSpaceShipTeleportFailed?.Invoke(ntf.FailedReason);
        }
    }
}

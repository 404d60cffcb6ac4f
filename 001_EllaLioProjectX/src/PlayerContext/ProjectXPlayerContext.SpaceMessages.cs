using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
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

        /// <summary>
        /// The ship is in space: the character takes the solar system and the ship, and a ship
        /// that comes out of a station leaves the station context behind.
        /// </summary>
        public void OnSpaceEnterNtf(SpaceEnterNtf ntf)
        {
            bool isLeaveStation = !m_lbCharacter.IsInSpace();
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
                    if (CreateSpaceObject(enterInfo, syncTime) != null && EventOnSpaceObjectEnterView != null)
                    {
                        EventOnSpaceObjectEnterView(enterInfo);
                    }
                }
                foreach (uint objId in ntf.LeaveList)
                {
                    m_clientSolarSystem.RemoveObjectOnTickEnd(objId);
                }
            }
            EventOnSpaceObjectSyncNtf?.Invoke(ntf);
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

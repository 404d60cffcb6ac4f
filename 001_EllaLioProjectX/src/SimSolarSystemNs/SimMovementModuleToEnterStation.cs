/*
 * Flies the owner toward a space station found by GDB id and reports completion once it is within
 * the station's configured entry distance. CheckMoveCmd rejects jumping ships, unknown stations
 * and stations farther than 300000. ResetWithMoveTarget caches the station's template config,
 * which Tick reads for the entry distance. Tick looks the station up again on each call and aims
 * straight at its current location.
 */
using Dest.Math;
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleToEnterStation : SimMovementModuleCruiseBase
    {
        private ConfigDataSpaceStationResInfo m_spaceStationConfInfo;

        /// <summary>
        /// Stored as int because the lookup takes an int; the uint target id is cast.
        /// </summary>
        private int m_spaceStationObjId;

        public SimMovementModuleToEnterStation(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ToEnterStation;
        }

        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && shipObj.IsJumping())
            {
                // 跳跃过程中移动指令失败
                CommonLogHelper.LogImp.DebugLog(true, "SimMovementModuleToEnterStation::CheckMoveCmd failed! Ship is still jumping!");
                CommonLogHelper.LogImp.DebugLog(true, CommonLogHelper.GetStackTraceInfoForDebugging());
                return false;
            }
            var station = m_owner.SpaceHelper.GetObjectByGDBId<SimSpaceStation>((int)cmd.m_targetObjId);
            if (station == null)
            {
                CommonLogHelper.LogImp.DebugLog(true, "SimMovementModuleToEnterStation::CheckMoveCmd failed! station gdbId = {0} is not found!", cmd.m_targetObjId);
                CommonLogHelper.LogImp.DebugLog(true, CommonLogHelper.GetStackTraceInfoForDebugging());
                return false;
            }
            // The distance check runs after the station lookup. Commands for stations beyond
            // 300000 fail without writing a log entry.
            var spaceDistance = shipObj.DistanceTo(station);
            if (spaceDistance > 300000)
            {
                return false;
            }
            return true;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_spaceStationObjId = (int)targetObjId;
            // If the station is missing here, m_spaceStationConfInfo keeps whatever value it held
            // before.
            var spaceStation = m_owner.SpaceHelper.GetObjectByGDBId<SimSpaceStation>(m_spaceStationObjId);
            if (spaceStation != null)
            {
                m_spaceStationConfInfo = spaceStation.TemplateConfInfo;
            }
        }

        public override void Tick(uint deltaMillisecond)
        {
            // The station is fetched by id on every tick, so its current position is used. If it
            // is gone, the tick neither moves the owner nor completes.
            var station = m_owner.SpaceHelper.GetObjectByGDBId<SimSpaceStation>(m_spaceStationObjId);
            if (station == null)
            {
                return;
            }
            // The vector from owner to station, not normalised, is passed as the desired
            // direction.
            var directVector = station.Location - m_owner.Location;
            UpdateShipKinematicState(directVector, deltaMillisecond);
            if (m_owner.DistanceTo(station) <= m_spaceStationConfInfo.EnterStationDistance)
            {
                FireMovementCompleteEvent();
            }
        }
    }
}

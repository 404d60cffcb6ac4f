using System;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Events some screens subscribe under another name than the one the handlers raise; each
    /// is the same event.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int> EventOnOnShipNavigationCmdAck
        {
            add { EventOnShipNavigationCmdAck += value; }
            remove { EventOnShipNavigationCmdAck -= value; }
        }

        public event Action<StarFieldSolarSystemPoolCountInfoAck> EventOnSolarSystemPoolCountInfoAck
        {
            add { EventOnStarFieldSolarSystemPoolCountInfoAck += value; }
            remove { EventOnStarFieldSolarSystemPoolCountInfoAck -= value; }
        }

        public event Action<StarFieldSolarSystemInfectInfoAck> EventOnSolarSystemInfectInfoAck
        {
            add { EventOnStarfieldSolarSystemInfectInfoAck += value; }
            remove { EventOnStarfieldSolarSystemInfectInfoAck -= value; }
        }

        /// <summary>
        /// The answer to leaving the station for a PVP signal.
        /// </summary>
        public event Action<int> EventOnSpaceStationLeaveForSingalAck
        {
            add { EventOnSpaceStationLeaveForPVPSignalAck += value; }
            remove { EventOnSpaceStationLeaveForPVPSignalAck -= value; }
        }

        /// <summary>
        /// A production line has been added (the player's level opened it); the new line count.
        /// </summary>
        public event Action<int> EventOnProductionLineAddNtf
        {
            add { m_lbProduce.EventOnProductionLineAdd += value; }
            remove { m_lbProduce.EventOnProductionLineAdd -= value; }
        }
    }
}

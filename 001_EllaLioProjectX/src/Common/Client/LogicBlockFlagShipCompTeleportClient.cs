using System;
#if PROC_CLI
using EllaLio.CombatUI;
#endif
using EllaLio.ConfigData;
using UnityEngine;
#if PROC_CLI
using EllaLio.DeviceProxy;
using EllaLio.Shaders;
using UnityEngine.UI;
using EllaLio.Utils.HandleBasedResManager;
#endif

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockFlagShipCompTeleportClient : LogicBlockFlagShipCompTeleportBase
    {
        public LogicBlockFlagShipCompTeleportClient() { }

        public void OnSyncEventFlagShipTeleportStartCharging()
        {
            if (this.EventOnFlagShipTeleportStartCharging != null)
                this.EventOnFlagShipTeleportStartCharging();
        }

        public void OnSyncEventFlagShipTeleportChargingFail()
        {
            if (this.EventOnFlagShipTeleportChargingFail != null)
                this.EventOnFlagShipTeleportChargingFail();
        }

        public void OnSyncEventFlagShipTeleportChargingFinish()
        {
            if (this.EventOnFlagShipTeleportChargingFinish != null)
                this.EventOnFlagShipTeleportChargingFinish();
        }

        public void OnSyncEventFlagShipTeleportProcessingFail()
        {
            if (this.EventOnFlagShipTeleportProcessingFail != null)
                this.EventOnFlagShipTeleportProcessingFail();
        }

        public event Action EventOnFlagShipTeleportStartCharging;

        public event Action EventOnFlagShipTeleportChargingFail;

        public event Action EventOnFlagShipTeleportChargingFinish;

        public event Action EventOnFlagShipTeleportProcessingFail;
    }
}

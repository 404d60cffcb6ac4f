namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the flagship super equip that turns the ship into a teleport tunnel: applies the synced launch, stops it when the server ends it and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupFlagShipTeleportTunnelClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupFlagShipTeleportTunnelClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipTransformToTeleportTunnelLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// The server ended the equip's effect before its duration ran out: the running process
        /// stops here too.
        /// </summary>
        public void OnSyncEventSuperEquipEnd()
        {
            CancelCurrLaunchProcess();
        }
    }
}

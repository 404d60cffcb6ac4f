namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that raises a shield against forced jumps and attaches bufs: applies the synced launch, stops it when the server ends it and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAntiJumpingForceShieldAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch process)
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

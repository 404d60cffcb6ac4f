namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that blinks the ship and attaches bufs to it: applies the
    /// synced launch, starts the blink when the charge ends, finishes or cancels it on the
    /// server's result and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupBlinkAndAttachBufClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupBlinkAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        /// <summary>
        /// Applies a blink launch the server decided; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipBlinkLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// A successful blink ends over the process's distance and ends the process; a failed one
        /// cancels both.
        /// </summary>
        public void OnSyncEventOnBlinkComplete(bool isSuccessful)
        {
            CompleteBlinkProcesses(isSuccessful);
        }

        /// <summary>
        /// The charge is over: the ship starts blinking.
        /// </summary>
        public override void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            m_ownerShip.GetLBSpaceObject().OnBlinkStart();
            base.OnProcessFire(process);
        }

        public override void OnProcessCancel(LBSpaceProcess process)
        {
            CancelBlinkInProgress();
            base.OnProcessCancel(process);
        }
    }
}

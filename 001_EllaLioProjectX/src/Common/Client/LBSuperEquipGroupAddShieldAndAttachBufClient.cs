namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that adds shield and attaches bufs to the owner ship: applies the synced launch and relays charge and fire to listeners.
    /// </summary>
    public class LBSuperEquipGroupAddShieldAndAttachBufClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAddShieldAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAddShieldAndAttachBufLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

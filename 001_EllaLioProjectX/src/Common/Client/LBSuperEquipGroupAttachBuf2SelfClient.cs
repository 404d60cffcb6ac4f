namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that attaches its bufs to the owner ship: applies the synced launch and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAttachBuf2SelfClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAttachBuf2SelfClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

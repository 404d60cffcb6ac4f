namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that attaches its bufs to an enemy target: applies the synced launch and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAttachBuf2EnemyClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAttachBuf2EnemyClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, true, true)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

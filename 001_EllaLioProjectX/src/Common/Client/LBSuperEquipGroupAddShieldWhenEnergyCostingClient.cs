namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that shields the ship while it spends energy: applies the synced launch and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAddShieldWhenEnergyCostingClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAddShieldWhenEnergyCostingClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

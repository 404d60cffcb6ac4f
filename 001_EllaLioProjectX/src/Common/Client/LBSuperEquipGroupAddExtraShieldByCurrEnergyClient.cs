namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that turns the current energy into extra shield: applies the synced launch and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupAddExtraShieldByCurrEnergyClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupAddExtraShieldByCurrEnergyClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

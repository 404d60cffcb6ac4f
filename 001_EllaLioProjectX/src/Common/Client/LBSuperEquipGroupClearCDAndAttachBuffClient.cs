namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that clears weapon cooldowns and attaches bufs to the owner ship: applies the synced launch (the cooldowns themselves come from the server) and relays the fire to listeners.
    /// </summary>
    public class LBSuperEquipGroupClearCDAndAttachBuffClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupClearCDAndAttachBuffClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

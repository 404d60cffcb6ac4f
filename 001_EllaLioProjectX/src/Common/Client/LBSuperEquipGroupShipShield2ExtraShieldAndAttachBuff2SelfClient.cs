namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that turns the ship shield into extra shield and attaches bufs to the owner ship: applies the synced launch and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupShipShield2ExtraShieldAndAttachBuff2SelfClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, false, false)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch process)
        {
            return ApplySyncLaunch(process);
        }
    }
}

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that channels damage and bufs into a target: applies the synced launch, pays each loop, ends when the server says so and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupChannelClient : LBSuperEquipGroupClientBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessEquipChannelLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperEquipGroupChannelClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, true, true)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipChannelLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// Each loop of the channel costs the loop energy the launch set.
        /// </summary>
        public void OnProcessLoop(LBSpaceProcessEquipChannelLaunch process)
        {
            m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.m_loopEnergyCost, true);
        }

        /// <summary>
        /// The server ended the channel on the given target: its process ends.
        /// </summary>
        public void OnSyncEventChannelEnd(uint destObjectId)
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipChannelLaunch channelProcess = process as LBSpaceProcessEquipChannelLaunch;
                if (channelProcess != null && channelProcess.GetDestTarget() != null && channelProcess.GetDestTarget().GetObjectId() == destObjectId)
                {
                    channelProcess.OnChannelEnd();
                }
            }
        }
    }
}

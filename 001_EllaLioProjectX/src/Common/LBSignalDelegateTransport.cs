namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A delegated transport: after the experience come how many goods to carry, how many
    /// jumps away they go and the destination solar system.
    /// </summary>
    public class LBSignalDelegateTransport : LBSignalDelegateBase
    {
        public LBSignalDelegateTransport(SignalInfo info)
            : base(info)
        {
        }

        public int GetGoodsCount()
        {
            return GetParam(1);
        }

        public int GetJumpDistance()
        {
            return GetParam(2);
        }

        /// <summary>
        /// The solar system the goods go to, the value after the jump distance.
        /// </summary>
        public int GetDestSolarSystemId()
        {
            return GetParam(3);
        }

        /// <summary>
        /// The item drop the transport pays out, from the signal config; 0 for an unknown config.
        /// </summary>
        public int GetProcessDropInfoId()
        {
            return m_confInfo != null ? m_confInfo.ItemDropInfoId : 0;
        }
    }
}

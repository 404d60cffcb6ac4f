namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A delegated transport: after the experience come how many goods to carry and how many
    /// jumps away they go.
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
    }
}

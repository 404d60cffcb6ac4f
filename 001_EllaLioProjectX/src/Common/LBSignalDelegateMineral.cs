namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A delegated mining run: after the experience come the mineral type and how much of it to
    /// mine.
    /// </summary>
    public class LBSignalDelegateMineral : LBSignalDelegateBase
    {
        public LBSignalDelegateMineral(SignalInfo info)
            : base(info)
        {
        }

        public int GetMineralType()
        {
            return GetParam(1);
        }

        public int GetMineralCount()
        {
            return GetParam(2);
        }
    }
}

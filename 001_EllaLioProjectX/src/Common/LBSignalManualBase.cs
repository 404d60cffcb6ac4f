namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal the player takes up in person: scanned signals and emergency signals. For these
    /// the signal's config id names the quest it leads to.
    /// </summary>
    public abstract class LBSignalManualBase : LBSignalBase
    {
        protected LBSignalManualBase(SignalInfo info)
            : base(info)
        {
        }
    }
}

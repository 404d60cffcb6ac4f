namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// What a lock-on (or the loss of one) concerns: the locked target's object id.
    /// </summary>
    public class LockTargetInfo
    {
        public uint m_targetObjId;
    }
}

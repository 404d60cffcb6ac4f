namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The equipment buffs of the target: forwarded to the space-target component like the rest.
    /// </summary>
    public abstract partial class ClientSpaceShip
    {
        public void OnDetachBufByEquip(int bufId, ulong instanceid)
        {
            this.m_lbSpaceTarget.OnDetachBufByEquip(bufId, instanceid);
        }

        public bool HasBuf(int bufId, ulong instanceid)
        {
            return this.m_lbSpaceTarget.HasBuf(bufId, instanceid);
        }
    }
}

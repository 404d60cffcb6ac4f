namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An NPC ship in space, over the instance info built from its monster config, tied to the
    /// ship it belongs to (0 for none).
    /// </summary>
    [System.Serializable]
    public class InSpaceNpcShipDataContainerDefault : NpcShipDataContainerBase, IInSpaceNpcShipDataContainer
    {
        private readonly uint m_masterShipObjId;

        public InSpaceNpcShipDataContainerDefault(SolarSystemNpcShipInstanceInfo info, uint masterShipObjId)
            : base(info)
        {
            m_masterShipObjId = masterShipObjId;
        }

        public uint GetMasterShipObjId()
        {
            return m_masterShipObjId;
        }
    }
}

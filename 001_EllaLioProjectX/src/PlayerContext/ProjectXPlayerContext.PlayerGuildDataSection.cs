namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public partial class PlayerGuildDataSection
        {
            // Solar system of the hangar where the player's guild flagship is; 0 when there is none.
            private int m_selfFlagShipHangarSolarSystemId;

            public void UpdateSelfFlagShipInfo(int hangarSolarSystemId)
            {
                m_selfFlagShipHangarSolarSystemId = hangarSolarSystemId;
                SetDirty();
            }

            public bool GetSelfFlagShipInfo(out int hangarSolarSystemId)
            {
                hangarSolarSystemId = m_selfFlagShipHangarSolarSystemId;
                return m_selfFlagShipHangarSolarSystemId != 0;
            }
        }
    }
}

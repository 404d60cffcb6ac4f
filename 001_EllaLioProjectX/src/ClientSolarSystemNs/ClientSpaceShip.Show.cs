namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public abstract partial class ClientSpaceShip
    {
        protected bool m_isShow;

        /// <summary>
        /// Whether the ship is shown in its solar system; the solar system sets it when the ship
        /// enters or leaves (ClientSolarSystem.OnObjectEnter and OnObjectLeave).
        /// </summary>
        public bool IsShow()
        {
            return m_isShow;
        }

        public void SetShow(bool isShow)
        {
            m_isShow = isShow;
        }

        /// <summary>
        /// The solar system the ship lives in.
        /// </summary>
        public ClientSolarSystem ParentSolarSystem
        {
            get { return m_spaceContext as ClientSolarSystem; }
        }
    }
}

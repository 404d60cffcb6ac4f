namespace EllaLio.ProjectX.Common
{
    using System;

    /// <summary>
    /// The captain of a ship in space, and the captain's level of the licence the ship needs.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompInSpaceCaptain
    {
        private ILBInSpaceShip m_ownerShip;
        private ILBInSpaceShipCaptain m_captain;

        public bool Initialize(ILBInSpaceShip ownerShip, ILBInSpaceShipCaptain captain)
        {
            m_ownerShip = ownerShip;
            m_captain = captain;
            return m_captain != null;
        }

        public bool PostInitialize()
        {
            return true;
        }

        public ILBInSpaceShipCaptain GetCaptain()
        {
            return m_captain;
        }

        /// <summary>
        /// The game user id of the player who owns the ship: the player captain, or the player a
        /// hired captain works for. Empty for an NPC captain.
        /// </summary>
        public string GetPlayerGameUserId()
        {
            return m_captain.GetPlayerGameUserId();
        }

        /// <summary>
        /// True when no player stands behind the captain (an NPC, or a hired captain that serves no
        /// player).
        /// </summary>
        public bool HasNoOwnerPlayer()
        {
            return string.IsNullOrEmpty(m_captain.GetPlayerGameUserId());
        }

        /// <summary>
        /// The captain's level of the licence that the ship's config asks for; null when the
        /// captain holds no level of that licence.
        /// </summary>
        public int? GetDrivingLicenseLevel()
        {
            int drivingLicenseId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(m_ownerShip.GetShipConfInfo());
            return m_captain.GetDrivingLicenseLevelById(drivingLicenseId);
        }
    }
}

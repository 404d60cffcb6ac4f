namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.PropertiesCalculater;

    /// <summary>
    /// The captain of a ship in space, and the captain's level of the licence the ship needs.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompInSpaceCaptain : IPropertiesProvider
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

        // The block feeds the ship's properties calculator with the captain's own properties.

        public bool HasProperty(int propertiesId)
        {
            return m_captain.HasProperty(propertiesId);
        }

        public bool HasPropertiesGroup(int cacheGroup)
        {
            return m_captain.HasPropertiesGroup(cacheGroup);
        }

        public uint GetPropertiesGroupMask()
        {
            return m_captain.GetPropertiesGroupMask();
        }

        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
            m_captain.RegEventOnPropertiesGroupDirty(action);
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
            m_captain.UnregEventOnPropertiesGroupDirty(action);
        }

        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            return m_captain.GetPropertiesByIdAdd(propertiesId, out result, ctx);
        }

        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            return m_captain.GetPropertiesByIdMin(propertiesId, out result, ctx);
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            return m_captain.GetPropertiesByIdMax(propertiesId, out result, ctx);
        }

        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            return m_captain.GetPropertiesByIdOneAddMulti(propertiesId, out result, ctx);
        }

        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            return m_captain.GetPropertiesByIdOneSubMulti(propertiesId, out result, ctx);
        }
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A guild flag ship in a solar system: its config and name, who flies it, its state, current
    /// armor, shield, energy and fuel, its low slot fitting, its bufs, and the pilot's captain
    /// properties and licence for the ship.
    /// </summary>
    [Serializable]
    public class SolarSystemFlagShipInstanceInfo
    {
        public ulong m_instanceId;
        public int m_shipConfId;
        public string m_shipName;
        public string m_ownerPlayerName;
        public ShipState m_state;
        /// <summary>
        /// -1 when the ship is held in no store slot.
        /// </summary>
        public int m_storeItemIndex = -1;
        public int m_solarSystemId;
        public uint m_armorCurr;
        public uint m_shieldCurr;
        public uint m_energyCurr;
        public uint m_currFuel;
        public ulong m_currGuildFleetId;
        /// <summary>
        /// One entry a low slot, null for an empty one.
        /// </summary>
        public List<ShipSlotGroupInfo> m_lowSlotList = new List<ShipSlotGroupInfo>();
        public List<int> m_staticBufList = new List<int>();
        public List<ProBufInfo> m_dynamicBufList = new List<ProBufInfo>();
        public BasicPropertiesInfo m_captainBasicPropertiesInfo;
        public int m_captainDrivingLicenseId;
        public int m_captainDrivingLicenseLevel;
    }
}

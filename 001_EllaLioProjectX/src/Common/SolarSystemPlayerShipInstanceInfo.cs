using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A player's ship in a solar system as the space view sees it: its config and name, who
    /// flies it, its state, current armor, shield and energy, its fitting (high slots with their
    /// ammo, middle and low slots, null for an empty one), its hold, its bufs, and the pilot's
    /// captain properties and licence for the ship.
    /// </summary>
    [Serializable]
    public class SolarSystemPlayerShipInstanceInfo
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
        public uint m_armorCurr;
        public uint m_shieldCurr;
        public uint m_energyCurr;
        public ulong m_currGuildFleetId;
        public ShipSlotGroupInfo[] m_highSlotList = new ShipSlotGroupInfo[3];
        public AmmoInfo[] m_highSlotAmmoList = new AmmoInfo[3];
        public List<ShipSlotGroupInfo> m_middleSlotList = new List<ShipSlotGroupInfo>();
        public List<ShipSlotGroupInfo> m_lowSlotList = new List<ShipSlotGroupInfo>();
        public List<ShipStoreItemInfo> m_shipStoreItemList = new List<ShipStoreItemInfo>();
        public List<int> m_staticBufList = new List<int>();
        public List<ProBufInfo> m_dynamicBufList = new List<ProBufInfo>();
        public BasicPropertiesInfo m_captainBasicPropertiesInfo;
        public int m_captainDrivingLicenseId;
        public int m_captainDrivingLicenseLevel;
    }
}

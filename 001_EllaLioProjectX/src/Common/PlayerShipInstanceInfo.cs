using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A player's ship in a hangar slot. Its fitting and hold are kept as indexes of the item
    /// store (-1 for an empty slot): three high slots with their ammo, and as many middle and low
    /// slots as the ship's config has.
    /// </summary>
    [Serializable]
    public class PlayerShipInstanceInfo
    {
        public ulong m_instanceId;
        public int m_shipConfId;
        public string m_shipName;
        public ShipState m_state;
        public ShipDestroyState m_destroyState;
        public uint m_armorCurr;
        public uint m_shieldCurr;
        public uint m_energyCurr;
        public int[] m_highSlotList = { -1, -1, -1 };
        public AmmoInfo[] m_highSlotAmmoList = new AmmoInfo[3];
        public List<int> m_middleSlotList = new List<int>();
        public List<int> m_lowSlotList = new List<int>();
        /// <summary>
        /// The item store indexes of the items in the ship's hold.
        /// </summary>
        public List<int> m_storeItemList = new List<int>();
    }
}

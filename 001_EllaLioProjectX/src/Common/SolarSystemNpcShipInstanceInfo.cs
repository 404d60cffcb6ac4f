using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An NPC ship placed in a solar system: the configs and level it was made from, its fitting and
    /// ammo, the items in its hold, its bufs, and its current energy, shield and armor.
    /// </summary>
    [Serializable]
    public class SolarSystemNpcShipInstanceInfo
    {
        public int m_npcShipConfId;
        public int m_npcMonsterConfId;
        public int m_monsterLevel;
        public int m_npcShipTemplateId;
        public int m_npcMonsterLevelDropConfId;
        public int m_npcMonsterLevelBufConfId;
        public int m_shipConfId;
        public string m_shipName;
        public string m_ownerPlayerName;
        public float m_energyCurr;
        public float m_shieldCurr;
        public float m_armorCurr;
        public ShipSlotGroupInfo[] m_highSlotList = new ShipSlotGroupInfo[3];
        public AmmoInfo[] m_highSlotAmmoList = new AmmoInfo[3];
        public List<ShipSlotGroupInfo> m_middleSlotList = new List<ShipSlotGroupInfo>();
        public List<ShipSlotGroupInfo> m_lowSlotList = new List<ShipSlotGroupInfo>();
        public List<ShipStoreItemInfo> m_shipStoreItemList = new List<ShipStoreItemInfo>();
        public List<int> m_staticBufList = new List<int>();
        public List<object> m_dynamicBufList = new List<object>();
    }
}

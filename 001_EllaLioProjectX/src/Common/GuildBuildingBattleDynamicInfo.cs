/*
 * Changing shield and armor state of a guild building during a battle. It holds max and current
 * values for the building and for an attacker building, plus two state flags. The copy constructor
 * makes a separate instance, so one snapshot can be kept while the other keeps changing.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBuildingBattleDynamicInfo
    {
        public float m_shieldMax;
        public float m_armorMax;
        public float m_shieldCurr;
        public float m_armorCurr;
        public float m_attackerBuildingShieldMax;
        public float m_attackerBuildingArmorMax;
        public float m_attackerBuildingShieldCurr;
        public float m_attackerBuildingArmorCurr;
        public bool m_isEnterHalfReinforcement;
        public bool m_isOffline;

        public GuildBuildingBattleDynamicInfo()
        {

        }

        /// <summary>
        /// Copies all ten fields; they are value types, so nothing is shared with info afterward. A
        /// null info throws NullReferenceException.
        /// </summary>
        public GuildBuildingBattleDynamicInfo(GuildBuildingBattleDynamicInfo info)
        {
            this.m_shieldMax = info.m_shieldMax;
            this.m_armorMax = info.m_armorMax;
            this.m_shieldCurr = info.m_shieldCurr;
            this.m_armorCurr = info.m_armorCurr;
            this.m_attackerBuildingShieldMax = info.m_attackerBuildingShieldMax;
            this.m_attackerBuildingArmorMax = info.m_attackerBuildingArmorMax;
            this.m_attackerBuildingShieldCurr = info.m_attackerBuildingShieldCurr;
            this.m_attackerBuildingArmorCurr = info.m_attackerBuildingArmorCurr;
            this.m_isEnterHalfReinforcement = info.m_isEnterHalfReinforcement;
            this.m_isOffline = info.m_isOffline;
        }
    }
}

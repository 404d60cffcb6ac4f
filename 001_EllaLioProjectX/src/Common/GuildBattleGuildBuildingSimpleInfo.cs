/*
 * Serializable record of one guild building's type, with current shield and armor floats for both
 * the defender and the attacker building.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBattleGuildBuildingSimpleInfo
    {
        public EllaLio.ConfigData.GuildBuildingType m_buildingType;
        public float m_defenderBuildingShieldPercentCurr;
        public float m_defenderBuildingArmorPercentCurr;
        public float m_attackerBuildingShieldPercentCurr;
        public float m_attackerBuildingArmorPercentCurr;
    }
}

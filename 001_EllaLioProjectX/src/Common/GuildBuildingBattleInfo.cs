/*
 * Battle view of one guild building: the building and its star system, the battle and attacking
 * guild, the flourish level passed in, and a GuildBuildingBattleDynamicInfo for the changing
 * shield and armor. One constructor builds it from a GuildBuildingInfo when a battle begins.
 * Another copies an existing battle info, including a separate copy of the dynamic part.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBuildingBattleInfo
    {
        public ulong m_instanceId;
        public int m_solarSystemId;
        public ConfigData.GuildBuildingType m_buildingType;
        public ulong m_battleInstanceId;
        public uint m_attackerGuildId;
        public GuildBuildingBattleDynamicInfo m_dynamicInfo;
        public int m_currSolarSystemFlourishLevel;

        public GuildBuildingBattleInfo()
        {
            m_dynamicInfo = new GuildBuildingBattleDynamicInfo();
        }

        /// <summary>
        /// Takes the identity fields from buildingInfo and the battle fields from the arguments;
        /// buildingInfo must not be null.
        /// </summary>
        public GuildBuildingBattleInfo(GuildBuildingInfo buildingInfo, ulong battleInstanceId, uint attackerGuildId, int flourishLevel)
        {
            m_dynamicInfo = new GuildBuildingBattleDynamicInfo();

            this.m_instanceId = buildingInfo.m_instanceId;
            this.m_solarSystemId = buildingInfo.m_solarSystemId;
            this.m_buildingType = buildingInfo.m_buildingType;

            this.m_battleInstanceId = battleInstanceId;
            this.m_attackerGuildId = attackerGuildId;
            this.m_currSolarSystemFlourishLevel = flourishLevel;

            this.m_dynamicInfo = new GuildBuildingBattleDynamicInfo
            {
                m_shieldMax = buildingInfo.m_shieldMax,
                m_armorMax = buildingInfo.m_armorMax,

                m_shieldCurr = buildingInfo.m_shieldMax,
                m_armorCurr = buildingInfo.m_armorMax,

                m_attackerBuildingShieldMax = 0x7fffffff,
                m_attackerBuildingArmorMax = 0x7fffffff,
                m_attackerBuildingShieldCurr = 0x7fffffff,
                m_attackerBuildingArmorCurr = 0x7fffffff,
                m_isEnterHalfReinforcement = false,
                m_isOffline = false,
            };
        }

        public GuildBuildingBattleInfo(GuildBuildingBattleInfo buildingBattleInfo)
        {
            m_dynamicInfo = new GuildBuildingBattleDynamicInfo();
            m_instanceId = buildingBattleInfo.m_instanceId;
            m_solarSystemId = buildingBattleInfo.m_solarSystemId;
            m_buildingType = buildingBattleInfo.m_buildingType;

            m_battleInstanceId = buildingBattleInfo.m_battleInstanceId;
            m_attackerGuildId = buildingBattleInfo.m_attackerGuildId;
            m_currSolarSystemFlourishLevel = buildingBattleInfo.m_currSolarSystemFlourishLevel;

            // Uses the dynamic-info copy constructor, so damage applied to the copy does not
            // change the source.
            m_dynamicInfo = new GuildBuildingBattleDynamicInfo(buildingBattleInfo.m_dynamicInfo);
        }
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's properties on the client: one calculator for each held solar system, with one
    /// provider for each of the system's buildings.
    /// </summary>
    [Serializable]
    public class GuildCompPropertiesCalculaterClient : GuildCompBase, IGuildCompPropertiesCalculaterClient
    {
        protected IGuildClientCompOwner m_owner;
        private readonly Dictionary<int, GuildPropertiesCalculater> m_solarSystemCalcDict = new Dictionary<int, GuildPropertiesCalculater>();

        public GuildCompPropertiesCalculaterClient(IGuildClientCompOwner owner)
            : base(owner)
        {
            m_owner = owner;
        }

        public void AddSolarSystemPropertiesCalc(int solarSystemId)
        {
            if (!m_solarSystemCalcDict.ContainsKey(solarSystemId))
            {
                m_solarSystemCalcDict.Add(solarSystemId, new GuildPropertiesCalculater());
            }
        }

        public void RemoveSolarSystemPropertiesCalc(int solarSystemId)
        {
            m_solarSystemCalcDict.Remove(solarSystemId);
        }

        public void AddGuildBuildingConfigProvider(int solarSystemId, GuildBuildingInfo info)
        {
            AddSolarSystemPropertiesCalc(solarSystemId);
            m_solarSystemCalcDict[solarSystemId].AddProvider(new LBBuildingConfigPropertiesProvider(info));
        }

        public void UpdateGuildBuildingConfigProvider(int solarSystemId, GuildBuildingInfo info)
        {
            GuildPropertiesCalculater calc;
            if (m_solarSystemCalcDict.TryGetValue(solarSystemId, out calc))
            {
                calc.UpdateBuildingConfigProvider(info);
            }
        }

        public void RemoveGuildBuildingConfigProvider(int solarSystemId, GuildBuildingInfo info)
        {
            GuildPropertiesCalculater calc;
            if (m_solarSystemCalcDict.TryGetValue(solarSystemId, out calc))
            {
                calc.RemoveBuildingConfigProvider(info);
            }
        }

        /// <summary>
        /// The system's calculator is made again from the system's buildings.
        /// </summary>
        public void UpdateSolarSystemPropertiesCalc(int solarSystemId, GuildSolarSystemInfo info)
        {
            GuildPropertiesCalculater calc = new GuildPropertiesCalculater();
            if (info != null)
            {
                foreach (GuildBuildingInfo building in info.m_buildingList)
                {
                    calc.AddProvider(new LBBuildingConfigPropertiesProvider(building));
                }
            }
            m_solarSystemCalcDict[solarSystemId] = calc;
        }

        /// <summary>
        /// The property's value in a solar system, from the guild's buildings there: the
        /// property's neutral value where the guild holds none, 0 for a property the config
        /// lacks. The guild's replies change the buildings in the data container, so a held
        /// system's calculator is brought in step with them before each calculation.
        /// </summary>
        public float CalcGuildPropertiesById(int solarSystemId, GuildPropertiesId propertiesId)
        {
            if (GuildPropertiesCalculater.GetPropertiesInfoById((int)propertiesId) == null)
            {
                return 0f;
            }
            GuildSolarSystemInfo info = GetSolarSystemInfo(solarSystemId);
            if (info == null)
            {
                m_solarSystemCalcDict.Remove(solarSystemId);
                return new GuildPropertiesCalculater().CalcPropertiesById((int)propertiesId, null);
            }
            UpdateSolarSystemPropertiesCalc(solarSystemId, info);
            return m_solarSystemCalcDict[solarSystemId].CalcPropertiesById((int)propertiesId, null);
        }

        /// <summary>
        /// True when a working building of the held solar system (level above zero, not
        /// recycling) has the flag among its level's effects.
        /// </summary>
        public bool CheckGuildFlag(int solarSystemId, GuildFlag flag)
        {
            GuildSolarSystemInfo info = GetSolarSystemInfo(solarSystemId);
            if (info == null)
            {
                return false;
            }
            foreach (GuildBuildingInfo building in info.m_buildingList)
            {
                if (building.m_level == 0 || building.m_status == GuildBuildingStatus.Recycling)
                {
                    continue;
                }
                ConfigDataGuildBuildingLevelDetailInfo levelConf = GuildBase.GetGuildBuildingLevelDetailConf(building.m_buildingType, building.m_level);
                if (levelConf == null)
                {
                    continue;
                }
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in levelConf.GuildLogicEffectList)
                {
                    // A flag effect names its flag in P1, as a properties effect names its property.
                    if (effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildFlag && effect.P1 == (int)flag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private GuildSolarSystemInfo GetSolarSystemInfo(int solarSystemId)
        {
            foreach (GuildSolarSystemInfo info in m_owner.GetGuildDataContainer().GetGuildSolarSystemInfoList())
            {
                if (info.m_solarSystemId == solarSystemId)
                {
                    return info;
                }
            }
            return null;
        }
    }
}

/*
 * Supplies guild property values from one guild building's level config. On construction or update
 * it caches the ids of the level's guild-property effects and a bitmask of their property groups.
 * Each lookup then returns the first matching effect's value, combined in its own way, unless the
 * building is level 0 or being recycled. Group-dirty event registration is accepted and ignored.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class LBBuildingConfigPropertiesProvider : IPropertiesProvider
    {
        /// <summary>
        /// Building whose type and level select the config; its level and status are read again on
        /// every lookup.
        /// </summary>
        private GuildBuildingInfo m_buildingInfo;
        private ConfigDataGuildBuildingLevelDetailInfo m_buildingConf;
        /// <summary>
        /// Ids of guild-property effects at the cached level; each lookup checks this set before it
        /// scans the effect list.
        /// </summary>
        protected HashSet<int> m_propertiesSet = new HashSet<int>();
        /// <summary>
        /// One bit per property group of the cached properties, shifted by the group number.
        /// </summary>
        protected uint m_propertiesMask;

        public LBBuildingConfigPropertiesProvider(GuildBuildingInfo info)
        {
            this.m_buildingInfo = info;
            this.InitPropertiesCache();
        }

        /// <summary>
        /// If no config exists for the building's type and level, this returns before clearing, so
        /// the set and mask keep what they held (empty on construction).
        /// </summary>
        private void InitPropertiesCache()
        {
            this.m_buildingConf = GuildBase.GetGuildBuildingLevelDetailConf(this.m_buildingInfo.m_buildingType, this.m_buildingInfo.m_level);
            if (this.m_buildingConf == null)
            {
                return;
            }
            this.m_propertiesSet.Clear();
            this.m_propertiesMask = 0;
            foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
            {
                if (effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties)
                {
                    // Only guild-property effects count; P1 is the property id, and the set drops
                    // duplicates.
                    this.m_propertiesSet.Add(effect.P1);
                }
            }
            foreach (int propertiesId in this.m_propertiesSet)
            {
                ConfigDataGuildPropertiesInfo propertiesInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildPropertiesInfo(propertiesId);
                if (propertiesInfo != null)
                {
                    // Properties with no config entry add no bit. A uint shift count is taken
                    // modulo 32, so group 3 sets bit value 8 and group 35 sets the same bit.
                    this.m_propertiesMask |= 1u << propertiesInfo.Group;
                }
            }
        }

        public void UpdateGuildBuidingInfo(GuildBuildingInfo info)
        {
            this.m_buildingInfo = info;
            // Rebuilds the cache for the new type and level; GuildPropertiesCalculater then marks
            // itself dirty after calling this.
            this.InitPropertiesCache();
        }

        public ulong GetBuildingInstanceId() => 
            this.m_buildingInfo.m_instanceId;

        public bool HasProperty(int propertiesId) => 
            this.m_propertiesSet.Contains(propertiesId);

        /// <summary>
        /// Masks the group to 0–31 like the shift that built the mask; with only group 3 cached,
        /// groups 3 and 35 both report true.
        /// </summary>
        public bool HasPropertiesGroup(int cacheGroup) => 
            (((this.m_propertiesMask & (1 << (cacheGroup & 0x1f))) == 0) ? false : true);

        public uint GetPropertiesGroupMask() => 
            this.m_propertiesMask;

        /// <summary>
        /// Registration has no effect, so this provider never calls back about dirty groups.
        /// </summary>
        public void RegEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        public void UnregEventOnPropertiesGroupDirty(Action<int> action)
        {
        }

        /// <summary>
        /// Level 0 or Recycling buildings contribute nothing and return false with result 0.
        /// Otherwise only the first effect for the id is used, so a level config that lists the
        /// same id twice yields just its first P2.
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool found = false;
            if (this.m_buildingInfo.m_level == 0)
            {
                return false;
            }
            if (this.m_buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                return false;
            }
            if (this.m_propertiesSet.Contains(propertiesId))
            {
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
                {
                    if ((effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties) && (effect.P1 == propertiesId))
                    {
                        result += effect.P2;
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool found = false;
            if (this.m_buildingInfo.m_level == 0)
            {
                return false;
            }
            if (this.m_buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                return false;
            }
            if (this.m_propertiesSet.Contains(propertiesId))
            {
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
                {
                    if ((effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties) && (effect.P1 == propertiesId))
                    {
                        // Compares against the starting 0, so a negative P2 such as -0.2 returns 0
                        // while still reporting found.
                        result = Math.Max(result, effect.P2);
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool found = false;
            if (this.m_buildingInfo.m_level == 0)
            {
                return false;
            }
            if (this.m_buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                return false;
            }
            if (this.m_propertiesSet.Contains(propertiesId))
            {
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
                {
                    if ((effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties) && (effect.P1 == propertiesId))
                    {
                        // Compares against the starting 0, so a positive P2 such as 0.15 returns 0
                        // while still reporting found.
                        result = Math.Min(result, effect.P2);
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool found = false;
            if (this.m_buildingInfo.m_level == 0)
            {
                return false;
            }
            if (this.m_buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                return false;
            }
            if (this.m_propertiesSet.Contains(propertiesId))
            {
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
                {
                    if ((effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties) && (effect.P1 == propertiesId))
                    {
                        // Turns the effect into a multiplier: a P2 of 0.2 gives 1.2.
                        result = (1f + effect.P2);
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }

        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            result = 0f;
            bool found = false;
            if (this.m_buildingInfo.m_level == 0)
            {
                return false;
            }
            if (this.m_buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                return false;
            }
            if (this.m_propertiesSet.Contains(propertiesId))
            {
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in this.m_buildingConf.GuildLogicEffectList)
                {
                    if ((effect.type == GuildLogicEffectType.GuildLogicEffectType_GuildProperties) && (effect.P1 == propertiesId))
                    {
                        // Turns the effect into a reducing multiplier: a P2 of 0.2 gives 0.8.
                        result = (1f - effect.P2);
                        found = true;
                        break;
                    }
                }
            }
            return found;
        }
    }
}

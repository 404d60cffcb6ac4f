/*
 * Caches computed property values by property group, with one id-to-value dictionary per group.
 * CalcPropertiesById looks up the property's config and returns neutral values for inactive
 * properties. For active ones it consults the dirty checks before the group's dictionary; a dirty
 * group is emptied and its mask bit toggled, then the value is recomputed with MergePropertyValue
 * and stored. Initialize must run before any lookup, because the cache list is indexed by
 * PropertyGroup.
 */
using System.Collections.Generic;
using System;

namespace EllaLio.PropertiesCalculater
{
    [Serializable]
    public abstract class PropertiesCalculaterTiny<T> : PropertiesCalculater<T>
        where T : class, IPropertiesInfo
    {
        [Serializable]
        protected class PropertiesCache
        {
            public Dictionary<int, float> m_id2ValueDict = new Dictionary<int, float>();
        }

        protected List<PropertiesCache> m_propertiesCacheList = new List<PropertiesCache>();

        protected PropertiesCalculaterTiny()
        {
        }

        /// <summary>
        /// Builds s_groupMax empty caches, so valid PropertyGroup values run from 0 to s_groupMax -
        /// 1.
        /// </summary>
        protected override void Initialize()
        {
            for (int i = 0; i < s_groupMax; ++i)
            {
                m_propertiesCacheList.Add(new PropertiesCache());
            }
        }

        public override float CalcPropertiesById(int propertiesId, object ctx)
        {
            var propertiesValue = 0.0f;
            var propertyInfo = s_propertiesConfInfoList[propertiesId];
            if (propertyInfo == null)
            {
                return 0.0f;
            }

            if (!propertyInfo.IsPropertyActive)
            {
                switch (propertyInfo.CalcAlgorithm)
                {
                    case PropertiesALG.PropertiesALG_Add:
                    case PropertiesALG.PropertiesALG_Min:
                    case PropertiesALG.PropertiesALG_Max:
                        return 0.0f;

                    case PropertiesALG.PropertiesALG_OneAddMulti:
                    case PropertiesALG.PropertiesALG_OneSubMulti:
                        return 1.0f;
                }
            }

            // When no group is dirty, a cached hit is returned. When some group is dirty, only
            // this group's own flag decides between clearing its cache and reusing a hit. A miss
            // in either branch falls through to compute and store.
            var cache = m_propertiesCacheList[propertyInfo.PropertyGroup];

            // 检查分组是否需要更新缓存
            if (!CheckAnyGroupDirty())
            {
                if (cache.m_id2ValueDict.TryGetValue(propertiesId, out propertiesValue))
                {
                    return propertiesValue;
                }
            }
            else
            {
                if (CheckDirty(propertyInfo.PropertyGroup))
                {
                    CleanPropertiesCacheByGroup(propertyInfo.PropertyGroup);
                }
                else if (cache.m_id2ValueDict.TryGetValue(propertiesId, out propertiesValue))
                {
                    return propertiesValue;
                }
            }

            // 计算并缓存
            propertiesValue = MergePropertyValue(propertyInfo, ctx);
            cache.m_id2ValueDict[propertiesId] = propertiesValue;

            return propertiesValue;
        }

        protected override void CleanPropertiesCacheByGroup(int group)
        {
            m_propertiesCacheList[group].m_id2ValueDict.Clear();
            // XOR flips the group's bit; for example, group 2 flips 4. Because CheckDirty reported
            // this group dirty on the way here, the flip clears the bit.
            m_propertiesGroupDirtyMask ^= (uint) (1 << group);
        }
    }
}

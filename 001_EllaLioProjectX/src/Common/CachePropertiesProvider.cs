/*
 * Accumulates property values by property id, merging repeated additions by each property's
 * configured algorithm, and returns them through per-algorithm lookup methods. AddPropertiesCache
 * reads the property's config, merges the value into the dictionary, marks the property's group in
 * a 32-bit mask and raises the group-dirty event. Clear empties the dictionary and the mask
 * together and raises the event once. Merging happens when a value is added, so each lookup only
 * reads the stored result.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class CachePropertiesProvider : IPropertiesProvider
    {
        /// <summary>
        /// Merged value per property id, keyed by the PropertiesId cast to int; entries leave only
        /// through Clear.
        /// </summary>
        protected Dictionary<int, float> m_providerPropertiesCacheDict;
        /// <summary>
        /// Bit n is set once any property of group n has been added, and it stays set until Clear.
        /// </summary>
        protected uint m_providerPropertiesCacheMask;

        public CachePropertiesProvider()
        {
            m_providerPropertiesCacheDict = new Dictionary<int, float>();
        }

        public void AddPropertiesCache(PropertiesId propertiesId, float value)
        {
            ConfigDataPropertiesInfo propertiesInfo =
                PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesInfoById((int)propertiesId);
            // An id with no config entry is logged and dropped, leaving the cache, the mask and
            // the event untouched.
            if (propertiesInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, 
                    "CachePropertiesProvider.AddPropertiesCache failed!");
                return;
            }

            float oldValue = 0.0f;
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue((int) propertiesId, out oldValue);

            // A repeat add merges into the stored value, e.g. Add 3 then 2 gives 5, Max 3 then 2
            // gives 3, and OneSubMulti 0.2 then 0.25 gives 0.8 * 0.75 = 0.6. The first add stores
            // the value as given, except OneAddMulti and OneSubMulti, which store 1 + value and
            // 1 - value.
            switch ((PropertiesALG)propertiesInfo.Algorithm)
            {
                case PropertiesALG.PropertiesALG_Add:
                    if (hasValue)
                        m_providerPropertiesCacheDict[(int)propertiesId] = oldValue + value;
                    else
                        m_providerPropertiesCacheDict.Add((int) propertiesId, value);
                    break;
                case PropertiesALG.PropertiesALG_Min:
                    if (hasValue)
                        m_providerPropertiesCacheDict[(int)propertiesId] = System.Math.Min(oldValue, value);
                    else
                        m_providerPropertiesCacheDict.Add((int) propertiesId, value);
                    break;
                case PropertiesALG.PropertiesALG_Max:
                    if (hasValue)
                        m_providerPropertiesCacheDict[(int)propertiesId] = System.Math.Max(oldValue, value);
                    else
                        m_providerPropertiesCacheDict.Add((int) propertiesId, value);
                    break;
                case PropertiesALG.PropertiesALG_OneAddMulti:
                    if (hasValue)
                        m_providerPropertiesCacheDict[(int)propertiesId] = oldValue * (1.0f + value);
                    else
                        m_providerPropertiesCacheDict.Add((int) propertiesId, 1.0f + value);
                    break;
                case PropertiesALG.PropertiesALG_OneSubMulti:
                    if (hasValue)
                        m_providerPropertiesCacheDict[(int)propertiesId] = oldValue * (1.0f - value);
                    else
                        m_providerPropertiesCacheDict.Add((int) propertiesId, 1.0f - value);
                    break;
                // Custom ignores any stored value, so the latest add wins: 3 then 2 leaves 2.
                case PropertiesALG.PropertiesALG_Custom:
                    m_providerPropertiesCacheDict[(int)propertiesId] = value;
                    break;
            }

            // A repeat add finds its group already marked, so the bit is set only on an id's first
            // add. C# masks a uint shift count to its low five bits, so group 33 would set bit 1,
            // the same bit as group 1.
            if (!hasValue)
                m_providerPropertiesCacheMask |= 1u << propertiesInfo.Group;
                
            // Listeners hear of every successful add, including repeats that leave the value
            // unchanged, such as Max 3 then 2.
            if (EventOnPropertiesGroupDirty != null)
                EventOnPropertiesGroupDirty(propertiesInfo.Group);

        }

        public bool HasPropertiesGroup(int cacheGroup)
        {
            return (m_providerPropertiesCacheMask & (1 << cacheGroup)) != 0;
        }

        public bool HasProperty(int propertiesId)
        {
            return m_providerPropertiesCacheDict.ContainsKey(propertiesId);
        }

        public uint GetPropertiesGroupMask()
        {
            return this.m_providerPropertiesCacheMask;
        }

        /// <summary>
        /// Returns false for an id that was never added. The 0 given then is the additive identity,
        /// so a caller summing results is unaffected.
        /// </summary>
        public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
        {
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue(propertiesId, out result);
            result = hasValue ? result : 0;
            return hasValue;
        }
        
        /// <summary>
        /// Min and Max also report 0 when the id is absent, so only the return value tells a
        /// missing entry from a stored 0.
        /// </summary>
        public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
        {
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue(propertiesId, out result);
            result = hasValue ? result : 0;
            return hasValue;
        }
        
        public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
        {
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue(propertiesId, out result);
            result = hasValue ? result : 0;
            return hasValue;
        }
        
        /// <summary>
        /// An absent id yields 1, the multiplicative identity. A present entry already holds the
        /// factor, for example 1.2 after adding 0.2.
        /// </summary>
        public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
        {
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue(propertiesId, out result);
            result = hasValue ? result : 1.0f;
            return hasValue;
        }
        
        public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
        {
            bool hasValue = m_providerPropertiesCacheDict.TryGetValue(propertiesId, out result);
            result = hasValue ? result : 1.0f;
            return hasValue;
        }

        /// <summary>
        /// Handlers receive the group index of the changed property.
        /// </summary>
        public void RegEventOnPropertiesGroupDirty(System.Action<int> action)
        {
            EventOnPropertiesGroupDirty += action;
        }

        public void UnregEventOnPropertiesGroupDirty(System.Action<int> action)
        {
           EventOnPropertiesGroupDirty -= action;
        }

        public event System.Action<int> EventOnPropertiesGroupDirty;
        
        public void Clear()
        {
            // The mask is reset with the dictionary so the two stay in step. The single event then
            // reports group 0, whatever groups were cached.
            this.m_providerPropertiesCacheMask = 0;
            this.m_providerPropertiesCacheDict.Clear();
            if (EventOnPropertiesGroupDirty != null)
                EventOnPropertiesGroupDirty(0);
        }
    }
}

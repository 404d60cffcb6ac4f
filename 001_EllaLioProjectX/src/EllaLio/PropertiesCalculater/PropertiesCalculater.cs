/*
 * Computes numeric properties by merging values from a list of providers, caching each result by
 * property and invalidating the cache by group. StaticInitlize builds static tables once, mapping
 * each property id to its configuration and each group to its properties. Every instance sizes its
 * cache from those tables, so StaticInitlize has to run before the first instance is created.
 * CalcPropertiesById reads the cache, drops a group's entries when that group's dirty bit is set,
 * and otherwise merges provider values using the property's algorithm. Adding, removing or
 * clearing providers, and dirty events from providers, set dirty bits and pass the event on to
 * this calculator's own subscribers, so calculators can be chained as providers of one another.
 */
namespace EllaLio.PropertiesCalculater
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class PropertiesCalculater<T> : PropertiesCalculaterBase where T: class, IPropertiesInfo
    {
        /// <summary>
        /// Providers are merged in list order. While a provider is in the list,
        /// OnProviderPropertiesGroupDirty is subscribed to its dirty event.
        /// </summary>
        protected List<IPropertiesProvider> m_providerList = new List<IPropertiesProvider>();
        /// <summary>
        /// Configuration indexed by property id; ids absent from the configuration list leave null
        /// slots. These statics are shared by all instances with the same T, and each closed
        /// generic type has its own copy.
        /// </summary>
        protected static T[] s_propertiesConfInfoList;
        /// <summary>
        /// Properties of each group, indexed by group number; a group with no properties stays
        /// null.
        /// </summary>
        protected static T[][] s_propertiesListForGroups;
        /// <summary>
        /// One more than the highest group number seen, which is the number of group slots.
        /// </summary>
        protected static int s_groupMax;
        /// <summary>
        /// Highest group whose computed values are stored in the cache, and also the last bit
        /// SetDirtyByGroupMask inspects.
        /// </summary>
        protected static int s_cachedGoupMax;
        /// <summary>
        /// One more than the highest property id; used as the length of each instance's cache.
        /// </summary>
        protected static int s_propertiesCount;
        /// <summary>
        /// Bit n set means the cached values of group n may be stale.
        /// </summary>
        protected uint m_propertiesGroupDirtyMask;
        /// <summary>
        /// Per-instance cache indexed by property id; null means no value is stored.
        /// </summary>
        protected float?[] m_propertiesValueList;

        public PropertiesCalculater()
        {
            // Initialize is virtual and runs from this constructor, so an override runs before any
            // subclass constructor body.
            this.Initialize();
        }

        public override void AddProvider(IPropertiesProvider provider)
        {
            this.m_providerList.Add(provider);
            // Subscribing lets a change inside the provider mark this calculator dirty and,
            // through SetDirty, notify this calculator's own subscribers.
            provider.RegEventOnPropertiesGroupDirty(new Action<int>(this.OnProviderPropertiesGroupDirty));
            // Group 0 cascades to every group, because a new provider can change any value.
            this.SetDirty(0);
        }

        protected virtual void CleanPropertiesCacheByGroup(int group)
        {
            // A group past the end of the table, or one without properties, has nothing to clear,
            // and its bit is left unchanged.
            if ((s_propertiesListForGroups.Length > group) && (s_propertiesListForGroups[group] != null))
            {
                T[] groupList = s_propertiesListForGroups[group];
                for (int i = 0; i < groupList.Length; i++)
                {
                    this.m_propertiesValueList[groupList[i].PropertyId] = null;
                }
                // CalcPropertiesById calls this only after CheckDirty confirms the bit is set, so
                // the XOR clears it.
                this.m_propertiesGroupDirtyMask ^= 1u << group;
            }
        }

        public override float CalcPropertiesById(int propertiesId, object ctx)
        {
            T local = s_propertiesConfInfoList[propertiesId];
            // An id with no configuration entry yields 0.
            if (local == null)
            {
                return 0f;
            }
            // An inactive property returns its algorithm's neutral value without asking providers:
            // 0 for add, min and max, 1 for the two products. Custom and any other algorithm fall
            // through to normal calculation.
            if (!local.IsPropertyActive)
            {
                switch (local.CalcAlgorithm)
                {
                    case PropertiesALG.PropertiesALG_Add:
                    case PropertiesALG.PropertiesALG_Min:
                    case PropertiesALG.PropertiesALG_Max:
                        return 0f;

                    case PropertiesALG.PropertiesALG_OneAddMulti:
                    case PropertiesALG.PropertiesALG_OneSubMulti:
                        return 1f;
                }
            }
            float? nullable = this.m_propertiesValueList[propertiesId];
            // A stored value is reused unless this property's own group is dirty. When it is,
            // every cached value in that group is dropped and the bit is cleared before
            // recomputing. Dirty bits of other groups do not affect this property.
            if (this.CheckAnyGroupDirty())
            {
                if (this.CheckDirty(local.PropertyGroup))
                {
                    this.CleanPropertiesCacheByGroup(local.PropertyGroup);
                }
                else if (nullable != null)
                {
                    return nullable.Value;
                }
            }
            else if (nullable != null)
            {
                return nullable.Value;
            }
            float num = this.MergePropertyValue(local, ctx);
            // Values of groups above s_cachedGoupMax are never stored, so they are merged again on
            // every call. With s_cachedGoupMax 1, a group-2 property is recomputed each time,
            // while a group-1 value is reused until group 1 is dirtied.
            if (local.PropertyGroup <= s_cachedGoupMax)
            {
                this.m_propertiesValueList[local.PropertyId] = new float?(num);
            }
            return num;
        }

        protected virtual bool CheckAnyGroupDirty()
        {
            return this.m_propertiesGroupDirtyMask != 0;
        }

        protected virtual bool CheckDirty(int group)
        {
            return (this.m_propertiesGroupDirtyMask & (1u << group)) != 0;
        }

        public override void ClearAll()
        {
            // Each unsubscribe builds a new delegate, but event removal matches on target and
            // method, so it removes the one added in AddProvider.
            for (int i = this.m_providerList.Count - 1; i >= 0; i--)
            {
                this.m_providerList[i].UnregEventOnPropertiesGroupDirty(new Action<int>(this.OnProviderPropertiesGroupDirty));
            }
            this.m_providerList.Clear();
            this.SetDirty(0);
        }

        protected abstract float CalcPropertiesByIdCustom(int propertiesid, object ctx);

        /// <summary>
        /// Returns null for ids at or past the end of the table, and for ids that have no entry.
        /// </summary>
        public static T GetPropertiesInfoById(int id)
        {
            if (id < s_propertiesConfInfoList.Length)
            {
                return s_propertiesConfInfoList[id];
            }
            return null;
        }

        /// <summary>
        /// Expects an id that has an entry, because gaps in the table hold null.
        /// </summary>
        public static int GetPropertiesGroupIdById(int id)
        {
            return s_propertiesConfInfoList[id].PropertyGroup;
        }

        /// <summary>
        /// Single-bit mask of the property's group; group 3 gives 8.
        /// </summary>
        public static uint GetPropertiesGroupMaskById(int id)
        {
            return 1u << s_propertiesConfInfoList[id].PropertyGroup;
        }

        /// <summary>
        /// The Impl methods below answer when this calculator is itself a provider of another
        /// calculator. They query every provider directly, without the cache or a
        /// HasPropertiesGroup check. Here the values are summed: reports of 2 and 3 give 5, and
        /// with no reports the result is false with 0.
        /// </summary>
        protected override bool GetPropertiesByIdAddImpl(int propertiesId, out float result, object ctx)
        {
            bool found = false;
            float providerValue = 0f;
            result = 0f;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.GetPropertiesByIdAdd(propertiesId, out providerValue, ctx))
                {
                    result += providerValue;
                    found = true;
                }
            }
            return found;
        }

        protected override bool GetPropertiesByIdMaxImpl(int propertiesId, out float result, object ctx)
        {
            // Starts at the lowest float so that any reported value wins, then falls back to 0
            // when nothing is reported; reports of -1 and 4 give 4.
            result = float.MinValue;
            bool found = false;
            float providerValue = 0f;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.GetPropertiesByIdMax(propertiesId, out providerValue, ctx))
                {
                    result = Math.Max(result, providerValue);
                    found = true;
                }
            }
            result = found ? result : 0f;
            return found;
        }

        protected override bool GetPropertiesByIdMinImpl(int propertiesId, out float result, object ctx)
        {
            // Mirrors the max case: starts at the highest float and falls back to 0 when nothing
            // is reported.
            result = float.MaxValue;
            bool found = false;
            float providerValue = 0f;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.GetPropertiesByIdMin(propertiesId, out providerValue, ctx))
                {
                    result = Math.Min(result, providerValue);
                    found = true;
                }
            }
            result = found ? result : 0f;
            return found;
        }

        protected override bool GetPropertiesByIdOneAddMultiImpl(int propertiesId, out float result, object ctx)
        {
            // Product of the reported factors, left at 1 when none report; 1.2 and 1.5 give 1.8.
            result = 1f;
            bool found = false;
            float providerValue = 0f;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.GetPropertiesByIdOneAddMulti(propertiesId, out providerValue, ctx))
                {
                    result *= providerValue;
                    found = true;
                }
            }
            return found;
        }

        protected override bool GetPropertiesByIdOneSubMultiImpl(int propertiesId, out float result, object ctx)
        {
            // Uses the same product rule as the OneAddMulti case, applied to the OneSubMulti
            // values.
            result = 1f;
            bool found = false;
            float providerValue = 0f;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.GetPropertiesByIdOneSubMulti(propertiesId, out providerValue, ctx))
                {
                    result *= providerValue;
                    found = true;
                }
            }
            return found;
        }

        protected override uint GetPropertiesGroupMaskImpl()
        {
            // Union of all providers' group bits; 0 when there are no providers.
            uint mask = 0;
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                mask |= provider.GetPropertiesGroupMask();
            }
            return mask;
        }

        protected override bool HasPropertiesGroupImpl(int cacheGroup)
        {
            // Returns true at the first provider that has the group, and false when there are no
            // providers.
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.HasPropertiesGroup(cacheGroup))
                {
                    return true;
                }
            }
            return false;
        }

        protected override bool HasPropertyImpl(int propertiesId)
        {
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                if (provider.HasProperty(propertiesId))
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual void Initialize()
        {
            // The length comes from StaticInitlize; if it has not run yet the cache is empty and
            // every id indexes past its end.
            this.m_propertiesValueList = new float?[s_propertiesCount];
        }

        /// <summary>
        /// Merges provider values for one property according to its algorithm. Unlike the Impl
        /// methods, a provider is skipped when it reports not having the property's group. An
        /// algorithm the switch does not handle yields 0.
        /// </summary>
        protected float MergePropertyValue(T confInfo, object ctx)
        {
            float value = 0f;
            float providerValue = 0f;
            bool found = false;
            switch (confInfo.CalcAlgorithm)
            {
                case PropertiesALG.PropertiesALG_Add:
                    foreach (IPropertiesProvider provider in this.m_providerList)
                    {
                        // The sum starts at 0, so no reports give 0.
                        if (provider.HasPropertiesGroup(confInfo.PropertyGroup) && provider.GetPropertiesByIdAdd(confInfo.PropertyId, out providerValue, ctx))
                        {
                            value += providerValue;
                        }
                    }
                    break;

                case PropertiesALG.PropertiesALG_Min:
                    value = float.MaxValue;
                    foreach (IPropertiesProvider provider in this.m_providerList)
                    {
                        if (provider.HasPropertiesGroup(confInfo.PropertyGroup) && provider.GetPropertiesByIdMin(confInfo.PropertyId, out providerValue, ctx))
                        {
                            value = Math.Min(value, providerValue);
                            found = true;
                        }
                    }
                    // Min and max fall back to 0 when no provider reports, not to the float limit
                    // they started from.
                    value = found ? value : 0f;
                    break;

                case PropertiesALG.PropertiesALG_Max:
                    value = float.MinValue;
                    foreach (IPropertiesProvider provider in this.m_providerList)
                    {
                        if (provider.HasPropertiesGroup(confInfo.PropertyGroup) && provider.GetPropertiesByIdMax(confInfo.PropertyId, out providerValue, ctx))
                        {
                            value = Math.Max(value, providerValue);
                            found = true;
                        }
                    }
                    value = found ? value : 0f;
                    break;

                case PropertiesALG.PropertiesALG_OneAddMulti:
                    value = 1f;
                    foreach (IPropertiesProvider provider in this.m_providerList)
                    {
                        if (provider.HasPropertiesGroup(confInfo.PropertyGroup) && provider.GetPropertiesByIdOneAddMulti(confInfo.PropertyId, out providerValue, ctx))
                        {
                            value *= providerValue;
                            found = true;
                        }
                    }
                    // Products fall back to 1, the neutral factor.
                    value = found ? value : 1f;
                    break;

                case PropertiesALG.PropertiesALG_OneSubMulti:
                    value = 1f;
                    foreach (IPropertiesProvider provider in this.m_providerList)
                    {
                        if (provider.HasPropertiesGroup(confInfo.PropertyGroup) && provider.GetPropertiesByIdOneSubMulti(confInfo.PropertyId, out providerValue, ctx))
                        {
                            value *= providerValue;
                            found = true;
                        }
                    }
                    value = found ? value : 1f;
                    break;

                case PropertiesALG.PropertiesALG_Custom:
                    // Delegated to the subclass, which receives the id and context but no provider
                    // values.
                    value = this.CalcPropertiesByIdCustom(confInfo.PropertyId, ctx);
                    break;
            }
            return value;
        }

        protected void OnProviderPropertiesGroupDirty(int group)
        {
            // Feeds a provider's dirty group into this calculator's own dirty bits and event.
            this.SetDirty(group);
        }

        protected override void RegEventOnPropertiesGroupDirtyImpl(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty += action;
        }

        public override void RemoveProvider(IPropertiesProvider provider)
        {
            // Unsubscribes before removing, then dirties every group, because the removed provider
            // may have contributed to any cached result.
            provider.UnregEventOnPropertiesGroupDirty(new Action<int>(this.OnProviderPropertiesGroupDirty));
            this.m_providerList.Remove(provider);
            this.SetDirty(0);
        }

        public override void SetDirty(int group = 0)
        {
            // Marks the given group and every higher group dirty, so a change in a lower group
            // also invalidates higher groups. With 5 group slots, group 2 sets bits 2, 3 and 4.
            // The event carries only the starting group.
            for (int i = group; i < s_propertiesListForGroups.Length; i++)
            {
                this.m_propertiesGroupDirtyMask |= 1u << i;
            }
            this.OnPropertiesGroupDirty(group);
        }

        public override void SetDirtyByGroupMask(uint groupMask)
        {
            if (groupMask == 0)
            {
                return;
            }
            // Only the lowest set bit up to s_cachedGoupMax matters, because SetDirty cascades
            // upward; mask 0b1010 calls SetDirty(1). A mask whose bits all lie above
            // s_cachedGoupMax changes nothing.
            for (int i = 0; i <= s_cachedGoupMax; i++)
            {
                if ((groupMask & (1u << i)) != 0)
                {
                    this.SetDirty(i);
                    return;
                }
            }
        }

        public static void StaticInitlize(List<T> propertiesConfList, int cachedGoupMax)
        {
            // Locks on the closed type so that concurrent calls build the tables only once.
            // s_cachedGoupMax is updated on every call, but the tables are built only on the first
            // call, and later lists are ignored.
            lock (typeof(PropertiesCalculater<T>))
            {
                s_cachedGoupMax = cachedGoupMax;
                if (s_propertiesConfInfoList != null)
                {
                    return;
                }
                s_propertiesCount = 0;
                Dictionary<int, List<T>> groupDict = new Dictionary<int, List<T>>();
                foreach (T info in propertiesConfList)
                {
                    // Ids 0, 3 and 5 spread over groups 0 and 2 give s_propertiesCount 6 and
                    // s_groupMax 3, leaving group slot 1 null.
                    if (s_propertiesCount <= info.PropertyId)
                    {
                        s_propertiesCount = info.PropertyId + 1;
                    }
                    if (s_groupMax <= info.PropertyGroup)
                    {
                        s_groupMax = info.PropertyGroup + 1;
                    }
                    List<T> groupList;
                    if (groupDict.TryGetValue(info.PropertyGroup, out groupList))
                    {
                        groupList.Add(info);
                    }
                    else
                    {
                        groupDict.Add(info.PropertyGroup, new List<T> { info });
                    }
                }
                s_propertiesConfInfoList = new T[s_propertiesCount];
                s_propertiesListForGroups = new T[s_groupMax][];
                foreach (T info in propertiesConfList)
                {
                    // A duplicate id keeps the last entry in the id table, while every entry stays
                    // in its group's list.
                    s_propertiesConfInfoList[info.PropertyId] = info;
                }
                foreach (KeyValuePair<int, List<T>> pair in groupDict)
                {
                    int group = pair.Key;
                    s_propertiesListForGroups[group] = new T[pair.Value.Count];
                    int index = 0;
                    foreach (T info in pair.Value)
                    {
                        s_propertiesListForGroups[group][index++] = info;
                    }
                }
            }
        }

        protected override void UnregEventOnPropertiesGroupDirtyImpl(Action<int> action)
        {
            this.EventOnPropertiesGroupDirty -= action;
        }
    }
}

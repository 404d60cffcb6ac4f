/*
 * Keeps, for one owner id, the solar system ids it occupies in each star field, keyed by star
 * field id, and caches the total count across all star fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildAllianceOccupyInfo
    {
        public uint m_ownerId;

        private int m_count;
        private readonly Dictionary<int, List<int>> m_starFieldOccupyDict;

        public GuildAllianceOccupyInfo(uint ownerId)
        {
            this.m_starFieldOccupyDict = new Dictionary<int, List<int>>();
            this.m_ownerId = ownerId;
        }

        public int GetOccupySolarSystemCount()
        {
            return this.m_count;
        }

        /// <summary>
        /// Replaces the list for one star field and then sums every stored list again. The list is
        /// kept by reference, so later changes made by the caller only show in the count after the
        /// next update.
        /// </summary>
        public void UpdateStarfieldOccupyInfo(int starfieldId, List<int> solarSystemIdList)
        {
            this.m_starFieldOccupyDict[starfieldId] = solarSystemIdList;
            this.m_count = 0;
            foreach (KeyValuePair<int, List<int>> pair in this.m_starFieldOccupyDict)
            {
                this.m_count += pair.Value.Count;
            }
        }

        /// <summary>
        /// Applies the filter to each star field's list and gathers the matches into a new list, in
        /// dictionary enumeration order.
        /// </summary>
        public List<int> SelectSolarSystemIdList(Func<int, bool> selector)
        {
            List<int> collection = new List<int>();
            foreach (KeyValuePair<int, List<int>> pair in this.m_starFieldOccupyDict)
            {
                collection.AddRange(pair.Value.Where<int>(selector));
            }
            return collection;
        }
    }
}

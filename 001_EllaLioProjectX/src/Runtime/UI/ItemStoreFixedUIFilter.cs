/*
 * Extends the base filter with a caller-built map from integer keys to predicate lists.
 * InitFixedFilterList stores that map by reference, and lookups go through it.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    //固定某一类物品展示而少过滤条件的过滤器，需要在外部先创建过滤方法表然后初始化此类
    public class ItemStoreFixedUIFilter:ItemStoreUIFilterBase
    {
        private Dictionary<int, List<Func<ILBStoreItemClient, bool>>> m_fixedFilterList;

        public void InitFixedFilterList(Dictionary<int, List<Func<ILBStoreItemClient, bool>>> fixedFilterList)
        {
            m_fixedFilterList = fixedFilterList;
        }

        /// <summary>
        /// Returns the list stored under the key, or null when the key is absent. TryGetValue
        /// leaves the out value null on a miss.
        /// </summary>
        private List<Func<ILBStoreItemClient, bool>> GetFixedFilterByKey(int key)
        {
            List<Func<ILBStoreItemClient, bool>> fixedFilter = null;
            if (m_fixedFilterList.TryGetValue(key, out fixedFilter))
            {
                return fixedFilter;
            }
            return fixedFilter;
        }
    }
}

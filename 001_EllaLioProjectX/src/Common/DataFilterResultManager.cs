/*
 * Fills the base class's filter-result cache on demand from an IDFRDataSource, and rechecks cached
 * results against that source at most once per cooldown. A lookup first asks the base cache. On a
 * miss it pulls the full result and its version from the source, stores them under the filter's
 * string key, and asks the base again, so sorting and paging follow one code path. The base calls
 * the IsResultCacheItemValid override on every hit, and that is where the cooldown and the
 * source's version check apply.
 */
using System;
using System.Collections.Generic;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class DataFilterResultManager : DataFilterResultManagerBase
    {
        protected IDFRDataSource m_dataSource;
        /// <summary>
        /// Cooldown in seconds between validity checks against the data source.
        /// </summary>
        protected int m_resultCheckCD;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_GetDataResultByFilter;
        private static DelegateBridge __Hotfix_IsResultCacheItemValid;

        public DataFilterResultManager(IDFRDataSource dataSource, int resultCheckCD)
        {
            this.m_dataSource = dataSource;
            this.m_resultCheckCD = resultCheckCD;
            DelegateBridge _c__Hotfix_ctor = DataFilterResultManager._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp101(this, dataSource, resultCheckCD);
        }

        public override List<IDFRFilterResultItem> GetDataResultByFilter(
            IDFRDataFilter filter,
            IComparer<IDFRFilterResultItem> comparer = null,
            int startIndex = 0,
            int count = 0)
        {
            DelegateBridge getDataResultByFilter = DataFilterResultManager.__Hotfix_GetDataResultByFilter;
            if (getDataResultByFilter != null)
                return getDataResultByFilter.__Gen_Delegate_Imp1487(this, filter, comparer, startIndex, count);
            List<IDFRFilterResultItem> filterResultItemList = base.GetDataResultByFilter(filter, comparer, startIndex, count);
            if (filterResultItemList != null)
                return filterResultItemList;
            int version;
            List<IDFRFilterResultItem> filterResult = this.m_dataSource.GetFilterResult(filter, out version);
            // A null from the source is passed straight back and nothing is cached, so the next
            // call asks the source again.
            if (filterResult == null)
                return null;
            // Setting m_nextCheckTime to now plus the cooldown lets the base call below accept the
            // fresh item without asking the source again. Left at its DateTime.MinValue default,
            // the item would be checked at once.
            this.m_filterResultDict[filter.GetStringKey()] = new DataFilterResultManagerBase.FilterResultCacheItem()
            {
                m_result = filterResult,
                m_version = version,
                m_filter = filter,
                m_createTime = DateTime.Now,
                m_nextCheckTime = DateTime.Now.AddSeconds(m_resultCheckCD),
                m_totalCount = filterResult.Count
            };
            return base.GetDataResultByFilter(filter, comparer, startIndex, count);
        }

        protected override bool IsResultCacheItemValid(
            DataFilterResultManagerBase.FilterResultCacheItem item)
        {
            DelegateBridge itemValid = DataFilterResultManager.__Hotfix_IsResultCacheItemValid;
            if (itemValid != null)
                return itemValid.__Gen_Delegate_Imp16(this, item);
            // Within the cooldown the item counts as valid without consulting the source. Once the
            // cooldown has passed, the next check time is pushed out before asking. With a
            // cooldown of 5, an item created at 0 s is rechecked on the first lookup at or after 5
            // s, and then at most every 5 s.
            if (item.m_nextCheckTime > DateTime.Now)
                return true;
            item.m_nextCheckTime = DateTime.Now.AddSeconds(m_resultCheckCD);
            return this.m_dataSource.IsFilterResultValid(item.m_filter, item.m_version, item.m_createTime);
        }
    }
}

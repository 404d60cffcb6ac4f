/*
 * Keeps a cache of filter results keyed by each filter's GetStringKey and serves sorted, paged
 * views of them. GetDataResultByFilter returns null when there is no entry or when the virtual
 * IsResultCacheItemValid rejects the entry; a rejected entry is removed first. Nothing here adds
 * entries: subclasses fill m_filterResultDict and decide validity. ClearFilterResult removes one
 * entry and ClearAllResult removes every entry.
 */
using System;
using System.Collections.Generic;
using IL;

namespace EllaLio.ProjectX.Common
{
    public abstract class DataFilterResultManagerBase
    {
        /// <summary>
        /// Filters whose GetStringKey values match share one entry, so the key must capture
        /// everything that changes the result.
        /// </summary>
        protected Dictionary<string, DataFilterResultManagerBase.FilterResultCacheItem> m_filterResultDict;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_GetDataResultByFilter;
        private static DelegateBridge __Hotfix_ClearFilterResult;
        private static DelegateBridge __Hotfix_ClearAllResult;
        private static DelegateBridge __Hotfix_IsResultCacheItemValid;

        protected DataFilterResultManagerBase()
        {
            this.m_filterResultDict = new Dictionary<string, DataFilterResultManagerBase.FilterResultCacheItem>();
            DelegateBridge _c__Hotfix_ctor = DataFilterResultManagerBase._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        public virtual List<IDFRFilterResultItem> GetDataResultByFilter(
            IDFRDataFilter filter,
            IComparer<IDFRFilterResultItem> comparer = null,
            int startIndex = 0,
            int count = 0)
        {
            DelegateBridge getDataResultByFilter = DataFilterResultManagerBase.__Hotfix_GetDataResultByFilter;
            if (getDataResultByFilter != null)
                return getDataResultByFilter.__Gen_Delegate_Imp1487(this, filter, comparer, startIndex, count);
            DataFilterResultManagerBase.FilterResultCacheItem resultCacheItem;
            if (this.m_filterResultDict.TryGetValue(filter.GetStringKey(), out resultCacheItem))
            {
                if (!this.IsResultCacheItemValid(resultCacheItem))
                {
                    this.ClearFilterResult(filter);
                    return null;
                }
                List<IDFRFilterResultItem> filterResultItemList = resultCacheItem.m_result;
                // Sorting works on a copy, so the cached order is left untouched. Without a
                // comparer the cached list itself is used.
                if (comparer != null)
                {
                    filterResultItemList = new List<IDFRFilterResultItem>(resultCacheItem.m_result);
                    filterResultItemList.Sort(comparer);
                }
                // A start at or past the end, or a negative start or count, yields a new empty
                // list. A cached empty result therefore returns an empty list rather than null,
                // which lets callers tell it apart from a miss.
                if (startIndex >= filterResultItemList.Count || count < 0 || startIndex < 0)
                    return new List<IDFRFilterResultItem>();
                // A count of 0 means everything from startIndex on, and a count that runs past the
                // end is cut back. With 10 items, start 8 and count 5 becomes count 2, giving
                // GetRange(8, 2).
                if (startIndex + count > resultCacheItem.m_result.Count || count == 0)
                    count = filterResultItemList.Count - startIndex;
                // When start is 0 and count equals the size, the list itself is returned. Without
                // a comparer that is the cached instance, so changes made by the caller reach the
                // cache.
                return count == filterResultItemList.Count ? filterResultItemList : filterResultItemList.GetRange(startIndex, count);
            }
            return null;
        }

        public virtual void ClearFilterResult(IDFRDataFilter filter)
        {
            DelegateBridge clearFilterResult = DataFilterResultManagerBase.__Hotfix_ClearFilterResult;
            if (clearFilterResult != null)
            {
                clearFilterResult.__Gen_Delegate_Imp5(this, filter);
            }
            else
            {
                if (!this.m_filterResultDict.ContainsKey(filter.GetStringKey()))
                    return;
                this.m_filterResultDict.Remove(filter.GetStringKey());
            }
        }

        public virtual void ClearAllResult()
        {
            DelegateBridge clearAllResult = DataFilterResultManagerBase.__Hotfix_ClearAllResult;
            if (clearAllResult != null)
                clearAllResult.__Gen_Delegate_Imp1(this);
            else
                this.m_filterResultDict.Clear();
        }

        /// <summary>
        /// With no bridge set, every entry counts as valid, so entries stay until cleared.
        /// </summary>
        protected virtual bool IsResultCacheItemValid(DataFilterResultManagerBase.FilterResultCacheItem item)
        {
            DelegateBridge itemValid = DataFilterResultManagerBase.__Hotfix_IsResultCacheItemValid;
            return itemValid == null || itemValid.__Gen_Delegate_Imp16(this, item);
        }

        protected class FilterResultCacheItem
        {
            public List<IDFRFilterResultItem> m_result;
            public int m_version;
            public IDFRDataFilter m_filter;
            public DateTime m_createTime;
            public DateTime m_nextCheckTime;
            public int m_totalCount;
            private static DelegateBridge _c__Hotfix_ctor;

            public FilterResultCacheItem()
            {
                // Starting at DateTime.MinValue makes an item due for a check on its first lookup
                // unless the creator sets a later time.
                this.m_nextCheckTime = DateTime.MinValue;
                DelegateBridge _c__Hotfix_ctor = DataFilterResultManagerBase.FilterResultCacheItem._c__Hotfix_ctor;
                if (_c__Hotfix_ctor == null)
                    return;
                _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
            }
        }
    }
}

/*
 * Extends the filter-result cache with a pool of data items keyed by id, so items added through
 * AddOrUpdateFilterResult with the same id resolve to one shared instance. AddOrUpdateFilterResult
 * appends to an existing cached result only when the caller's version matches the stored one.
 * GetResultVersionByFilter reports that stored version, and GetDataById reads from the pool.
 * Validity is left to the base, so entries live until cleared, and ClearAllResult empties both the
 * results and the pool.
 */
using System;
using System.Collections.Generic;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class DataFilterResultManagerWithCache : DataFilterResultManagerBase
    {
        /// <summary>
        /// Items by GetId. Within this class, only AddOrUpdateFilterResult adds to it.
        /// </summary>
        public Dictionary<ulong, IDFRDataItem> m_dataDict;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_AddOrUpdateFilterResult;
        private static DelegateBridge __Hotfix_GetResultVersionByFilter;
        private static DelegateBridge __Hotfix_GetDataById;
        private static DelegateBridge __Hotfix_ClearAllResult;

        public DataFilterResultManagerWithCache()
        {
            this.m_dataDict = new Dictionary<ulong, IDFRDataItem>();
            DelegateBridge _c__Hotfix_ctor = DataFilterResultManagerWithCache._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        public void AddOrUpdateFilterResult(IDFRDataFilter filter, int version, IEnumerable<IDFRDataItem> result)
        {
            DelegateBridge orUpdateFilterResult = DataFilterResultManagerWithCache.__Hotfix_AddOrUpdateFilterResult;
            if (orUpdateFilterResult != null)
            {
                orUpdateFilterResult.__Gen_Delegate_Imp304(this, filter, version, result);
            }
            else
            {
                DataFilterResultManagerBase.FilterResultCacheItem resultCacheItem;
                // No entry is created here. With no entry under the filter's key, or with a
                // version that differs from the stored one, the call has no effect.
                if (!this.m_filterResultDict.TryGetValue(filter.GetStringKey(), out resultCacheItem))
                    return;
                if (resultCacheItem.m_version == version)
                {
                    foreach (IDFRDataItem current in result)
                    {
                        // Each incoming item maps to its pooled instance if its id is already
                        // known, and otherwise to itself. It is appended only if that instance is
                        // not already in the list (IndexOf uses Equals), so repeated ids within
                        // one call or across calls are not added twice. An existing pooled
                        // instance is kept as it is, and the incoming object's fields are not
                        // copied onto it.
                        if (resultCacheItem.m_result.IndexOf(this.m_dataDict.ContainsKey(current.GetId()) ? this.m_dataDict[current.GetId()] : current) < 0)
                        {
                            if (!this.m_dataDict.ContainsKey(current.GetId()))
                                this.m_dataDict[current.GetId()] = current;
                            resultCacheItem.m_result.Add(this.m_dataDict[current.GetId()]);
                        }
                    }
                }
            }
        }

        public int GetResultVersionByFilter(IDFRDataFilter filter)
        {
            DelegateBridge resultVersionByFilter = DataFilterResultManagerWithCache.__Hotfix_GetResultVersionByFilter;
            if (resultVersionByFilter != null)
                return resultVersionByFilter.__Gen_Delegate_Imp120(this, filter);
            DataFilterResultManagerBase.FilterResultCacheItem resultCacheItem;
            // Returns 0 when no entry exists for the filter.
            return this.m_filterResultDict.TryGetValue(filter.GetStringKey(), out resultCacheItem) ? resultCacheItem.m_version : 0;
        }

        public IDFRDataItem GetDataById(ulong id)
        {
            DelegateBridge dataById = DataFilterResultManagerWithCache.__Hotfix_GetDataById;
            // The dictionary indexer throws KeyNotFoundException for an id that was never pooled.
            return dataById != null ? dataById.__Gen_Delegate_Imp1488(this, id) : this.m_dataDict[id];
        }

        public override void ClearAllResult()
        {
            DelegateBridge clearAllResult = DataFilterResultManagerWithCache.__Hotfix_ClearAllResult;
            if (clearAllResult != null)
            {
                clearAllResult.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // The pool is emptied along with the results, so ids added later start new pooled
                // instances.
                base.ClearAllResult();
                this.m_dataDict.Clear();
            }
        }
    }
}

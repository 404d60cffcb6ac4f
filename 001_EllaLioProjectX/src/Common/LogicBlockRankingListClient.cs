/*
 * Client-side cache of ranking lists, keyed by the integer value of the ranking type. Storing a
 * full list also refreshes a separately kept first-place entry and records the query time through
 * the base class. The first-place entry can also be set on its own. Both getters return null for
 * types that were never cached.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ProjectX.Common;
    using System.Collections.Generic;
    
    public class LogicBlockRankingListClient : LogicBlockRankingListBase
    {
        protected Dictionary<int, CachedRankingListInfo> m_cachedRankingListDict = new Dictionary<int, CachedRankingListInfo>();
        protected Dictionary<int, CachedFirstPlayerRankingInfo> m_cachedRankingListFirstPlayerInfoDict = new Dictionary<int, CachedFirstPlayerRankingInfo>();

        /// <summary>
        /// Replaces any earlier list for this type. rankingListInfo must not be null, because its
        /// target list is read. queryTopNum is only passed on to the query-time record.
        /// </summary>
        public void AddRankingListInfoToCache(RankingListType rankingType, int queryTopNum, RankingListInfo rankingListInfo)
        {
            m_cachedRankingListDict[(int)rankingType] = new CachedRankingListInfo
            {
                m_rankingListInfo = rankingListInfo,
            };

            // A null or empty target list leaves the previous first-place entry in place, so that
            // cache may still hold an entry from an earlier list.
            if (rankingListInfo.m_targetList != null
                && rankingListInfo.m_targetList.Count > 0)
            {
                m_cachedRankingListFirstPlayerInfoDict[(int)rankingType] = new CachedFirstPlayerRankingInfo()
                {
                    m_playerInfo = rankingListInfo.m_targetList[0],
                };
            }

            // The last-query timestamp uses server time, not the local clock.
            UpdateLastRankingListQueryTime(rankingType, queryTopNum, m_lbPlayerCtx.GetCurrServerTime());
        }

        public void AddFirstPlayerRankingInfoToCache(RankingListType rankingType, RankingTargetInfo playerInfo)
        {
            // Overwrites only the first-place entry; the cached full list for this type stays
            // unchanged.
            m_cachedRankingListFirstPlayerInfoDict[(int)rankingType] = new CachedFirstPlayerRankingInfo()
            {
                m_playerInfo = playerInfo,
            };
        }

        public RankingListInfo GetRankingListInfoByType(RankingListType rankingType)
        {
            CachedRankingListInfo cachedRankingListInfo;
            if (m_cachedRankingListDict.TryGetValue((int)rankingType, out cachedRankingListInfo))
            {
                return cachedRankingListInfo.m_rankingListInfo;
            }

            return null;
        }

        public RankingTargetInfo GetFirstPlayerRankingInfoByType(RankingListType rankingListType)
        {
            CachedFirstPlayerRankingInfo cachedFirstPlayerRankingInfo;
            if (m_cachedRankingListFirstPlayerInfoDict.TryGetValue((int)rankingListType, out cachedFirstPlayerRankingInfo))
            {
                return cachedFirstPlayerRankingInfo.m_playerInfo;
            }

            return null;
        }

        public class CachedRankingListInfo
        {
            public RankingListInfo m_rankingListInfo;
        }

        public class CachedFirstPlayerRankingInfo
        {
            public RankingTargetInfo m_playerInfo;
        }
    }
}

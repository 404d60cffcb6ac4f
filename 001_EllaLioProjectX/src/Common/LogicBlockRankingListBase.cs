/*
 * Decides whether a player may query a ranking list. A query is refused while that list type is
 * still inside a cooldown of RankingListQueryPeriod milliseconds since its last recorded query, or
 * when the character's level is below the minimum. Initialize must run first, because it supplies
 * the player context that gives server time and level. Callers check with
 * CheckRankingListInfoQuery and then record the time with UpdateLastRankingListQueryTime. A query
 * for exactly the top 1 entry skips both the cooldown and the recording.
 */
using System;
using EllaLio.ProjectX.Common;
using ConfigData = EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockRankingListBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;

        /// <summary>
        /// 排行榜查询周期
        /// </summary>
        public const int RankingListQueryPeriod = 3000;

        /// <summary>
        /// 每种榜最近一次查询时间
        /// </summary>
        private DateTime[] m_lastRankingListQueryTime;
        
        public LogicBlockRankingListBase()
        {
            m_lastRankingListQueryTime = new DateTime[6];
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// 排行榜查询检查（是否能查询、CD检查）
        /// </summary>
        public bool CheckRankingListInfoQuery(RankingListType rankingListType, int queryTopNum, out int errCode)
        {
            errCode = 0;

            // The end of the cooldown counts as still cooling: a last query at 10:00:00.000 blocks
            // every query up to and including 10:00:03.000. The cooldown error is returned before
            // the level is checked.
            if (queryTopNum != 1 && m_lastRankingListQueryTime[(int)rankingListType].AddMilliseconds(RankingListQueryPeriod) >= m_lbPlayerCtx.GetCurrServerTime())
            {
                errCode = -1722;
                return false;
            }

            if (!CheckRankingListAddPlayerLevel())
            {
                errCode = -1721;
                return false;
            }
            return true;
        }
        
        public bool CheckRankingListAddPlayerLevel()
        {
            // With a limit of 1, only a level of 0 or below fails.
            var levelLimit = 1;

            if (m_lbPlayerCtx.GetLBCharacter().GetLevel() < levelLimit)
            {
                return false;
            }

            return true;
        }

        public void UpdateLastRankingListQueryTime(RankingListType rankingListType, int queryTopNum, DateTime currTime)
        {
            // Only queries that went through the cooldown check record a time, so top-1 queries
            // never start a cooldown.
            if (queryTopNum != 1)
            {
                m_lastRankingListQueryTime[(int)rankingListType] = currTime;
            }
        }
    }
}

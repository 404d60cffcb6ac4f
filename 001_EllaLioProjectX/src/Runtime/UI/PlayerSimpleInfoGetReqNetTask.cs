/*
 * Fetches simple info for a list of game user ids, requesting only the ids the local player info
 * cache leaves pending, each paired with a version, in batches of at most 100. StartNetWorking
 * consults the cache and stops at once if the lookup returns true; otherwise it sends the first
 * batch. Every zero acknowledgement moves to the next batch until the pending ids run out, while a
 * non-zero result stops the task immediately. Result holds that final code and stays 0 when no
 * request failed.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 玩家简单信息获取Task
    /// </summary>
    public class PlayerSimpleInfoGetReqNetTask : NetWorkTransactionTask
    {
        private List<string> m_gameUserIdList;
        /// <summary>
        /// Ids still to be requested, with m_reqIdVersionList holding the matching version at the
        /// same position. GetReqListByIndex reads both lists by the same index, so the two must be
        /// equally long.
        /// </summary>
        private List<string> m_needReqIdList;
        private List<int> m_reqIdVersionList;
        /// <summary>
        /// Zero-based index of the batch most recently sent.
        /// </summary>
        private int m_reqIndex;

        private int m_result;

        public PlayerSimpleInfoGetReqNetTask(List<string> gameUserIdList)
            : base(10f, true, false, false)
        {
            m_gameUserIdList = gameUserIdList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnPlayerSimpleInfoGetAck += OnPlayerSimpleInfoGetAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnPlayerSimpleInfoGetAck -= OnPlayerSimpleInfoGetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                m_needReqIdList = new List<string>();
                m_reqIdVersionList = new List<int>();
                List<Common.PlayerSimplestInfo> playerSimplestInfoList;
                // Both pending lists are fresh instances passed by ref, so the cache lookup
                // decides what goes into them on every start.
                if (playerCtx.GetLBPlayerInfoCache().TryGetPlayerSimplestInfoList(m_gameUserIdList,
                    out playerSimplestInfoList, ref m_needReqIdList, ref m_reqIdVersionList))
                {
                    Stop();
                    return true;
                }

                m_reqIndex = 0;
                List<string> reqIdList;
                List<int> reqIdVersionList;
                // Nothing pending means no first batch, so the task stops without a send and
                // returns true.
                if (!GetReqListByIndex(m_reqIndex, out reqIdList, out reqIdVersionList))
                {
                    Stop();
                    return true;
                }

                return playerCtx.SendPlayerSimpleInfoGetReq(reqIdList, reqIdVersionList);
            }

            return false;
        }

        private bool GetReqListByIndex(int index, out List<string> needReqIdList,
            out List<int> reqIdVersionList)
        {
            needReqIdList = null;
            reqIdVersionList = null;
            // Batches hold 100 entries: for 250 pending ids, index 0 covers 0-99, index 1 covers
            // 100-199 and index 2 covers 200-249. Index 3 starts at 300, past the count, so it
            // returns false.
            int startIndex = 100 * index;
            if (startIndex >= m_needReqIdList.Count)
            {
                return false;
            }

            if (index == 0 && m_needReqIdList.Count <= 100)
            {
                // A single batch reuses both pending lists directly instead of copying them.
                needReqIdList = m_needReqIdList;
                reqIdVersionList = m_reqIdVersionList;
                return true;
            }

            int endIndex = System.Math.Min(m_needReqIdList.Count, startIndex + 100);
            needReqIdList = new List<string>();
            reqIdVersionList = new List<int>();
            // Copies ids and versions together so each id keeps its version in the request.
            for (int i = startIndex; i < endIndex; i++)
            {
                needReqIdList.Add(m_needReqIdList[i]);
                reqIdVersionList.Add(m_reqIdVersionList[i]);
            }

            return true;
        }

        private void OnPlayerSimpleInfoGetAck(int result)
        {
            if (result != 0)
            {
                m_result = result;
                Stop();
            }
            else
            {
                // A zero result counts as success for the batch just sent, so the index advances;
                // when no batch remains, the task stops with 0.
                m_reqIndex++;
                List<string> reqIdList;
                List<int> reqIdVersionList;
                if (!GetReqListByIndex(m_reqIndex, out reqIdList,
                    out reqIdVersionList))
                {
                    m_result = result;
                    Stop();
                }
                else
                {
                    ProjectXPlayerContext playerCtx =
                        GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    playerCtx.SendPlayerSimpleInfoGetReq(reqIdList, reqIdVersionList);
                }
            }
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

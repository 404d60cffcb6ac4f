/*
 * Fetches simple info for a list of guild ids, asking the server only for ids the local guild
 * lookup leaves pending, in requests of at most 50 ids. StartNetWorking first calls the lookup and
 * stops at once if it returns true; otherwise it sends the first batch. Each zero acknowledgement
 * advances the batch index and sends the next batch until none are left, while a non-zero one ends
 * the sequence early. Result holds the final code, which is 0 when nothing failed or nothing was
 * sent.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 工会简单信息获取Task
    /// </summary>
    public class GuildSimpleInfoGetReqNetTask : NetWorkTransactionTask
    {
        private List<uint> m_guildIdList;
        /// <summary>
        /// Pending ids from the lookup in StartNetWorking, sliced into 50-id batches by
        /// GetReqListByIndex.
        /// </summary>
        private List<uint> m_needReqIdList;

        /// <summary>
        /// Zero-based number of the batch most recently sent.
        /// </summary>
        private int m_reqIndex;
        
        private int m_result;

        public GuildSimpleInfoGetReqNetTask(List<uint> guildIdList)
            : base(10f, true, false, false)
        {
            m_guildIdList = guildIdList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildSimpleInfoGetAck += OnGuildSimpleInfoGetAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildSimpleInfoGetAck -= OnGuildSimpleInfoGetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerCtx)
            {
                m_needReqIdList = new List<uint>();
                List<Common.GuildSimplestInfo> guildSimplestInfoList;
                // m_needReqIdList is passed by ref and is recreated just above, so each start
                // rebuilds the pending ids from scratch.
                if (playerCtx.GetLBGuild().
                    TryGetGuildSimpleInfoList(
                        m_guildIdList, out guildSimplestInfoList, ref m_needReqIdList))
                {
                    Stop();
                    return true;
                }

                m_reqIndex = 0;
                List<uint> reqIdList;
                // An empty pending list yields no first batch, so the task stops without sending.
                if (!GetReqListByIndex(m_reqIndex, out reqIdList))
                {
                    Stop();
                    return true;
                }

                return playerCtx.SendGuildSimpleInfoGetReq(reqIdList);
            }

            return false;
        }

        private void OnGuildSimpleInfoGetAck(int result)
        {
            if (result != 0)
            {
                m_result = result;
                Stop();
            }
            else
            {
                // A zero result means the batch succeeded, so move to the next one; once the index
                // runs past the list, the task stops with result 0.
                m_reqIndex++;
                List<uint> reqIdList;
                if (!GetReqListByIndex(m_reqIndex, out reqIdList))
                {
                    m_result = result;
                    Stop();
                }
                else
                {
                    ProjectXPlayerContext playerCtx =
                        GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    playerCtx.SendGuildSimpleInfoGetReq(reqIdList);
                }
            }
        }

        private bool GetReqListByIndex(int index, out List<uint> needReqIdList)
        {
            needReqIdList = null;
            // Batches are fixed at 50 ids: with 120 pending ids, index 0 gives ids 0-49, index 1
            // gives 50-99 and index 2 gives 100-119. Index 3 starts at 150, which is past the end,
            // so it returns false.
            int startIndex = 50 * index;
            if (startIndex >= m_needReqIdList.Count)
            {
                return false;
            }

            if (index == 0 && m_needReqIdList.Count <= 50)
            {
                // When everything fits in one batch, the pending list itself is handed out instead
                // of a copy.
                needReqIdList = m_needReqIdList;
                return true;
            }

            int endIndex = System.Math.Min(m_needReqIdList.Count, startIndex + 50);
            needReqIdList = new List<uint>();

            for (int i = startIndex; i < endIndex; i++)
            {
                needReqIdList.Add(m_needReqIdList[i]);
            }

            return true;
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

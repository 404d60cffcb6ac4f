/*
 * Fetches simple alliance info for a list of alliance ids as one network task, and asks the server
 * only for ids the local guild data cannot supply. StartNetWorking fills m_needReqIdList through
 * TryGetGuildSimpleInfoList and sends the first batch of at most 20 ids. Each successful ack from
 * the player context advances m_reqIndex and sends the next batch, so batches go out one at a
 * time. A nonzero ack code, or running out of batches, stops the task. Result then holds the last
 * code, where 0 means every batch succeeded.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceSimpleInfoGetReqNetTask : NetWorkTransactionTask
    {
       
        /// <summary>
        /// Ids passed in by the caller; the reference is stored as given, not copied.
        /// </summary>
        List<uint> m_allianceIdList;
        /// <summary>
        /// Ids the local lookup left unresolved. The list is rebuilt on each start and sliced into
        /// batches of 20 by GetReqListByIndex.
        /// </summary>
        List<uint> m_needReqIdList;
        /// <summary>
        /// Zero-based batch number. It is reset to 0 on start and increased once per successful
        /// ack.
        /// </summary>
        private int m_reqIndex;
        /// <summary>
        /// Stays 0 unless an ack reports a nonzero code.
        /// </summary>
        private int m_result;
        public AllianceSimpleInfoGetReqNetTask(List<uint> allianceIdList)
            : base(10.0f, true, false, false)
        {
            m_allianceIdList = allianceIdList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                // Without this subscription no ack reaches OnAllianceSimpleInfoGetAck, so no batch
                // after the first would be sent.
                playerCtx.EventOnAllianceSimpleInfoGetAck += OnAllianceSimpleInfoGetAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnAllianceSimpleInfoGetAck -= OnAllianceSimpleInfoGetAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                m_needReqIdList = new List<uint>();
                List<AllianceBasicInfo> allianceSimpleInfoList;
                // When the lookup reports success, the task stops at once without sending
                // anything. Otherwise m_needReqIdList, passed by ref, carries the ids still to
                // fetch.
                if (playerCtx.GetLBGuild().TryGetGuildSimpleInfoList(m_allianceIdList, out allianceSimpleInfoList, ref m_needReqIdList))
                {
                    Stop();
                    return true;
                }
                m_reqIndex = 0;
                List<uint> reqIdlist;
                // An empty m_needReqIdList has no batch 0, so the task stops here without sending
                // a request.
                if (!GetReqListByIndex(m_reqIndex, out reqIdlist))
                {
                    Stop();
                    return true;
                }
                // The send result becomes the start result; all later batches are sent from the
                // ack handler.
                return playerCtx.SendAllianceSimpleInfoGetReq(reqIdlist);
            }

            return false;
        }

        private void OnAllianceSimpleInfoGetAck(int result)
        {
            if (result != 0)
            {
                m_result = result;
                Stop();
            }
            else
            {
                // Example with 45 ids: the first two acks move the index to 1 and 2 and send ids
                // 20–39 and 40–44. The third ack reaches index 3, which has no batch, and stops
                // the task with result 0.
                ++m_reqIndex;
                List<uint> reqIdlist;
                if (!GetReqListByIndex(m_reqIndex, out reqIdlist))
                {
                    m_result = result;
                    Stop();
                    return;
                }
                else
                {
                    ProjectXPlayerContext xPlayerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                    xPlayerCtx.SendAllianceSimpleInfoGetReq(reqIdlist);
                }
            }
        }

        bool GetReqListByIndex(int index, out List<uint> needReqIdList)
        {
            needReqIdList = null;
            // Batch n covers positions 20n up to, but not including, 20n+20, clipped to the list
            // length.
            int beginIndex = 20 * index;
            // This uses ">=", so when the count is an exact multiple of 20, such as 40, index 2
            // returns false and no empty request is sent.
            if (20 * index >= m_needReqIdList.Count)
            {
                return false;
            }

            // A lone batch passes m_needReqIdList itself instead of building a new list.
            if (index == 0 && m_needReqIdList.Count <= 20)
            {
                needReqIdList = m_needReqIdList;
            }
            else
            {
                // For 45 ids at index 2: begin is 40 and end is Min(45, 60) = 45, so five ids are
                // copied.
                int endIndex = Math.Min(m_needReqIdList.Count, beginIndex + 20);
                needReqIdList = new List<uint>();
                for (int i = beginIndex; i < endIndex; i++)
                {
                    needReqIdList.Add(m_needReqIdList[i]);

                }
            }
            return true;
        }
        public int Result
        {
            get
            {
                return m_result;
            }
        }
    }
}

/*
 * Fetches guild battle info for a set of star fields. StartNetWorking reads each field's battle
 * status data version from the client's guild logic block and sends one request per id. The ack
 * handler counts replies until the count reaches the set size, then stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarfieldGuildBattleInfoMultiReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Reset in StartNetWorking, so each start counts its acks from zero.
        /// </summary>
        int m_processedCount;
        readonly HashSet<int> m_starFieldIdSet;

        /// <summary>
        /// One request per star field in the set; blockGlobalUIInput keeps the UI from taking
        /// input until every ack arrived.
        /// </summary>
        public StarfieldGuildBattleInfoMultiReqNetTask(HashSet<int> starFieldIdSet, bool blockGlobalUIInput)
            : base(10f, blockGlobalUIInput)
        {
            m_starFieldIdSet = starFieldIdSet;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            pc.EventOnGuildCurrStarfieldGuildBattleInfoAck += OnGuildCurrStarfieldGuildBattleInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            pc.EventOnGuildCurrStarfieldGuildBattleInfoAck -= OnGuildCurrStarfieldGuildBattleInfoAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            m_processedCount = 0;
            ProjectXPlayerContext pc = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient LBGuild = pc.GetLBGuild();
            bool ret = true;
            foreach(int starFieldId in m_starFieldIdSet)
            {
                uint dataVersion = LBGuild.GetStarfieldGuildBattleStatusDataVersion(starFieldId);
                ret = pc.SendGuildCurrStarfieldGuildBattleInfoReq(starFieldId, dataVersion);
                // On a failed send the remaining ids are skipped and false is returned; an empty
                // set sends nothing and returns true.
                if(!ret)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// The result code is not read, so a failed ack counts the same as a successful one toward
        /// the set size; for example, with three ids the task stops after any three acks.
        /// </summary>
        void OnGuildCurrStarfieldGuildBattleInfoAck(int result)
        {
            m_processedCount++;
            if (m_processedCount >= m_starFieldIdSet.Count)
            {
                Stop();
            }
        }
    }
}

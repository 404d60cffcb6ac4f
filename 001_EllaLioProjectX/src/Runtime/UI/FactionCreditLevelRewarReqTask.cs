/*
 * Network task that sends a faction credit level reward request and waits for the acknowledgement.
 * Its reply handler is hooked to the player context's event while network events are registered.
 * StartNetWorking sends the id and grand faction and returns whether the send succeeded. The
 * acknowledgement stores the result code and returned grand faction, then stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using System.Diagnostics;
using EllaLio.ConfigData;
using UnityEngine;
using Debug = System.Diagnostics.Debug;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditLevelRewarReqTask : NetWorkTransactionTask
    {
        private int m_id;
        private int m_grandFaction;

        public FactionCreditLevelRewarReqTask(int id,int grandFaction)
            : base(10f, true, false, false)
        {
            m_id = id;
            m_grandFaction = grandFaction;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnFactionCreditLevelRewar += OnFactionCreditLevelRewarAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnFactionCreditLevelRewar -= OnFactionCreditLevelRewarAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return projectXPlayerContext.SendFactionCreditLevelRewardReq(m_id,m_grandFaction);
        }

        /// <summary>
        /// Any acknowledgement ends the task; the returned id is not compared with m_id.
        /// </summary>
        protected void OnFactionCreditLevelRewarAck(int result,int id, GrandFaction grandFaction)
        {
            SetReqResult = result;
            GrandFactionAck = grandFaction;
            this.Stop();
        }


        /// <summary>
        /// Result code from the acknowledgement; it stays at the int default of 0 until one
        /// arrives.
        /// </summary>
        public int SetReqResult { get; private set; }

        public GrandFaction GrandFactionAck { get; set; }
    }
}

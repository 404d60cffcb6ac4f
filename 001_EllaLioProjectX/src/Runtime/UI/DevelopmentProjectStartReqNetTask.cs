/*
 * Sends a start request for one development project through the player context and waits for the
 * ack that names the same project. RegisterNetworkEvent subscribes the ack handler,
 * StartNetWorking sends the project id and cost items, and the handler stores the result and the
 * items the project gave, then stops the task. UnregisterNetworkEvent removes the handler again.
 * Callers read m_result and m_additionItems once the task has stopped.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Starts a development project with the chosen material items, then stops on the start ack
    /// with its result and the items the project gave.
    /// </summary>
    public class DevelopmentProjectStartReqNetTask : NetWorkTransactionTask
    {
        private int m_projectId;
        private List<ItemInfo> m_costItemList;

        /// <summary>
        /// Stays -1 until a matching ack is handled.
        /// </summary>
        public int m_result = -1;
        public List<StoreItemUpdateInfo> m_additionItems;

        public DevelopmentProjectStartReqNetTask(int projectId, List<ItemInfo> costItemList)
            : base(10f, true, false, false)
        {
            m_projectId = projectId;
            m_costItemList = costItemList;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerContext.EventOnDevelopmentProjectStartAck += OnDevelopmentProjectStartAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removes the same handler that RegisterNetworkEvent added, so acks after the task
            // ends no longer reach it.
            playerContext.EventOnDevelopmentProjectStartAck -= OnDevelopmentProjectStartAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start outcome is what SendDevelopmentProjectStartReq returns; the value
            // from base.StartNetWorking is not used.
            return playerContext.SendDevelopmentProjectStartReq(m_projectId, m_costItemList);
        }

        private void OnDevelopmentProjectStartAck(int result, int projectId, List<StoreItemUpdateInfo> additionItems)
        {
            // Acks of another project are not this task's.
            if (projectId != m_projectId)
            {
                return;
            }
            m_result = result;
            m_additionItems = additionItems;
            // Both result fields are set before Stop, so code that runs when the task ends sees
            // this ack's values.
            Stop();
        }
    }
}

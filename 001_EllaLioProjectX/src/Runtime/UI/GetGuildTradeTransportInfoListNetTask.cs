/*
 * Requests the guild's trade transport info list, which needs no parameters. StartTask runs the
 * request in one call and reports whether the server answered with result 0. The task subscribes
 * to the transport-list ack and sends the request. On ack it stores the result and stops, and
 * StartTask reacts through EventOnStop.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetGuildTradeTransportInfoListNetTask : NetWorkTransactionTask
    {
        private int m_result = int.MinValue;

       public GetGuildTradeTransportInfoListNetTask() : base(10f, false, false, false)
       {
       }

       /// <summary>
       /// The callback is optional and is skipped on a network error. Otherwise it gets true only
       /// for result 0. A stop with no ack passes false, because m_result is still int.MinValue.
       /// </summary>
       public static void StartTask(Action<bool> callBack  = null)
       {
			GetGuildTradeTransportInfoListNetTask task = new GetGuildTradeTransportInfoListNetTask();
			task.EventOnStop += (Task t) =>
			{
				GetGuildTradeTransportInfoListNetTask tradeTask = t as GetGuildTradeTransportInfoListNetTask;
				if (tradeTask == null || tradeTask.IsNetworkError)
				{
					return;
				}

				if (callBack != null)
				{
					callBack(tradeTask.m_result == 0);
				}
			};

			task.Start();
		}

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null) { playerCtx.EventOnGuildTradeTransportInfoListAck += OnGetAck; }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null) { playerCtx.EventOnGuildTradeTransportInfoListAck -= OnGetAck; }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx != null && playerCtx.SendGuildTradeTransportInfoListReq();
        }

        private void OnGetAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

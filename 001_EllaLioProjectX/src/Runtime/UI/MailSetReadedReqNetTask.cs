/*
 * Marks the mail at one stored index as read on the server, running as a network transaction task
 * that stops when the read ack arrives. The handler is added and removed on the ProjectX player
 * context around the networking phase, and StartNetWorking sends the index. The ack handler copies
 * the ack's result and stops the task. Once the task stops without a network error, StartTask
 * turns the stored result into a success flag for the callback.
 */
using EllaLio.ProjectX.Protocol;
using System;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class MailSetReadedReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        readonly int m_storedIndex;
        /// <summary>
        /// Set to int.MinValue at construction; overwritten by OnMailSetReadedAck or the Result
        /// setter.
        /// </summary>
        int m_result;

        public MailSetReadedReqNetTask(int storedIndex)
            : base(10f, true)
        {
            m_result = int.MinValue;
            this.m_storedIndex = storedIndex;
        }

        public static void StartTask(int storedIndex, Action<bool> callBack)
        {
            var task = new MailSetReadedReqNetTask(storedIndex);
            task.EventOnStop += (ZendaNex.Runtime.TaskNs.Task task2) =>
            {
                var t = task2 as MailSetReadedReqNetTask;
                if (t != null && !task.IsNetworkError)
                {
                    if (callBack != null)
                    {
                        // The callback gets true only when the stored result equals ErrorCodes.OK,
                        // so it sees a success flag instead of the raw code. It reads the field
                        // directly, which holds the same value as Result.
                        callBack(task.m_result == (int)ProjectX.Common.ErrorCodes.OK);
                    }
                }
            };
            task.Start(null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailSetReadedAck += OnMailSetReadedAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailSetReadedAck -= OnMailSetReadedAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // Without a ProjectX player context no request goes out, false is returned, and
            // RegisterNetworkEvent will also have attached no ack handler.
            if (null == playerCtx)
                return false;

            return playerCtx.SendMailSetReadedReq(m_storedIndex);
        }

        private void OnMailSetReadedAck(EllaLio.ProjectX.Protocol.MailSetReadedAck obj)
        {
            m_result = obj.Result;
            // Stop follows the store so the StartTask stop handler compares the acknowledged
            // value.
            Stop();
        }

        public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }

    }
}

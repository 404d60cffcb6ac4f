/*
 * Requests the player's initial data from the server and records which of two outcomes ended the
 * wait in InitReqState. The ack handler ends the task only when the server says a character must
 * be created. Otherwise the task keeps waiting for the player context's init-end event, whose
 * handler flushes data sections and stops the task with InitEndNtf. Both handlers are added and
 * removed together in the register overrides.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    // PlayerInfoInit的所有消息，玩家信息应该都下发完成了
    public class PlayerInfoInitReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// None is the starting value, and it remains if the task stops before either handler runs.
        /// </summary>
        public enum InitReqResultState
        {
            None,
            CreateCharactor,    // 需要创建角色
            InitEndNtf,     // 初始化结束
        }

        public InitReqResultState InitReqState
        {
            get
            {
                return m_initReqState;
            }

            set
            {
                m_initReqState = value;
            }
        }

        protected InitReqResultState m_initReqState;

        /// <summary>
        /// isInLoginUITask: the login screen handles a lost connection itself; elsewhere the game
        /// logs in again by session and sends the request once more.
        /// </summary>
        public PlayerInfoInitReqNetTask(bool isInLoginUITask)
            : base(10f, true, !isInLoginUITask, false)
        {
        }

        override protected void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            GameManager.Instance.PlayerContext.EventOnPlayerInfoInitEnd
                                    += OnPlayerInfoInitEnd;

            // The init-end event sits on the base PlayerContext type, while the ack event needs
            // the ProjectXPlayerContext cast.
            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            playerCtx.EventOnPlayerInfoInitAck += OnPlayerInfoInitAck;
        }

        override protected void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            GameManager.Instance.PlayerContext.EventOnPlayerInfoInitEnd
                                                -= OnPlayerInfoInitEnd;

            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            playerCtx.EventOnPlayerInfoInitAck -= OnPlayerInfoInitAck;
        }

        override protected bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            return playerCtx.SendPlayerInfoInitReq();
        }

        /// <summary>
        /// Only the create-character case is handled here. An ack without NeedCreateCharactor
        /// leaves the task running until OnPlayerInfoInitEnd fires.
        /// </summary>
        protected void OnPlayerInfoInitAck(object msg)
        {
            var ack = msg as PlayerInfoInitAck;
            if (ack.NeedCreateCharactor)
            {
                // 角色没有创建
                m_initReqState = InitReqResultState.CreateCharactor;
                Stop();

                return;
            }
        }

        protected void OnPlayerInfoInitEnd()
        {
            m_initReqState = InitReqResultState.InitEndNtf;

            var playerCtx = GameManager.Instance.PlayerContext
                                as ProjectXPlayerContext;
            // The flush runs before Stop, so it has finished by the time the task ends.
            playerCtx.FlushDataSections();

            Stop();
        }
    };
}

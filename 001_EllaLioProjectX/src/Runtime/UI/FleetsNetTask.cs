/*
 * Wraps six guild-fleet requests as network transaction tasks: list the fleets' simple info,
 * create, join, leave, dismiss and rename a fleet. Each task sends one request and captures one
 * integer reply code. Every class follows the same cycle. RegisterNetworkEvent attaches a handler
 * to the matching acknowledgement event on ProjectXPlayerContext, and StartNetWorking sends the
 * request with the values captured by the constructor. The handler stores the code and calls Stop,
 * and UnregisterNetworkEvent detaches the handler. All six pass the same four arguments to the
 * NetWorkTransactionTask constructor and keep nothing from the reply but the code.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    /// <summary>
    /// Takes no arguments, since the list request carries no parameters; the acknowledgement hands
    /// this task only a result code, which is all it exposes.
    /// </summary>
    public class GuildFleetListSimpleInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Written only by the acknowledgement handler, so it reads 0 until a reply has arrived.
        /// </summary>
        private int m_result;

        public GuildFleetListSimpleInfoReqNetTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            // Base registration runs first, then the handler is attached; UnregisterNetworkEvent
            // follows the same order when detaching.
            base.RegisterNetworkEvent();
            // The as-cast yields null when the context is absent or of another type, and then
            // nothing is subscribed, so no acknowledgement can reach this task.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetListSimpleInfoAck += new Action<int>(this.OnGuildFleetListSimpleInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the context is unavailable; otherwise the send
            // call's own boolean decides the outcome.
            return ((playerContext != null) && playerContext.SendGuildFleetListSimpleInfoReq());
        }

        private void OnGuildFleetListSimpleInfoAck(int result)
        {
            // The code is stored before Stop so that anything reacting to the stop can already
            // read it through Result.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // A new delegate instance still removes the earlier one, because delegate equality
                // compares target and method.
                playerContext.EventOnGuildFleetListSimpleInfoAck -= new Action<int>(this.OnGuildFleetListSimpleInfoAck);
            }
        }

        public int Result =>
            this.m_result;
    }

    /// <summary>
    /// Requests a new fleet under the given name and records the server's reply code.
    /// </summary>
    public class GuildFleetCreateReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        /// <summary>
        /// Forwarded to the send call as given; a null or empty name is not checked here.
        /// </summary>
        private string m_fleetName;

        public GuildFleetCreateReqNetTask(string fleetName) : base(10f, true, false, false)
        {
            this.m_fleetName = fleetName;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetCreateAck += new Action<int>(this.OnGuildFleetCreateAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends the stored name; if the player context cannot be obtained, false is returned
            // and nothing is sent.
            return ((playerContext != null) && playerContext.SendGuildFleetCreateReq(this.m_fleetName));
        }

        private void OnGuildFleetCreateAck(int result)
        {
            // Keeps the creation reply code before stopping, so stop listeners see it.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetCreateAck -= new Action<int>(this.OnGuildFleetCreateAck);
            }
        }

        public int Result =>
            this.m_result;
    }

    /// <summary>
    /// Requests that the player join the fleet whose id is passed to the constructor.
    /// </summary>
    public class GuildFleetMemberJoinReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        /// <summary>
        /// Identifies the target fleet; any value, including 0, is sent without checking.
        /// </summary>
        private ulong m_fleetId;

        public GuildFleetMemberJoinReqNetTask(ulong fleetId) : base(10f, true, false, false)
        {
            this.m_fleetId = fleetId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetMemberJoinAck += new Action<int>(this.OnGuildFleetMemberJoinAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends the join request for the stored fleet id, or returns false when the context is
            // unavailable.
            return ((playerContext != null) && playerContext.SendGuildFleetMemberJoinReq(this.m_fleetId));
        }

        private void OnGuildFleetMemberJoinAck(int result)
        {
            // Records the join reply code, then ends the task.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetMemberJoinAck -= new Action<int>(this.OnGuildFleetMemberJoinAck);
            }
        }

        public int Result =>
            this.m_result;
    }

    /// <summary>
    /// Requests leaving the fleet whose id is given; the request and reply cycle is the same as for
    /// joining, with different send and acknowledgement members.
    /// </summary>
    public class GuildFleetMemberLeaveReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private ulong m_fleetId;

        public GuildFleetMemberLeaveReqNetTask(ulong fleetId) : base(10f, true, false, false)
        {
            this.m_fleetId = fleetId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetMemberLeaveAck += new Action<int>(this.OnGuildFleetMemberLeaveAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends the leave request for the stored id; false means nothing was sent or the send
            // call reported failure.
            return ((playerContext != null) && playerContext.SendGuildFleetMemberLeaveReq(this.m_fleetId));
        }

        private void OnGuildFleetMemberLeaveAck(int result)
        {
            // Keeps the leave reply code before stopping.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetMemberLeaveAck -= new Action<int>(this.OnGuildFleetMemberLeaveAck);
            }
        }

        public int Result =>
            this.m_result;
    }

    /// <summary>
    /// Requests dismissal of the fleet with the given id and exposes the server's reply code.
    /// </summary>
    public class GuildFleetDismissReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private ulong m_fleetId;

        public GuildFleetDismissReqNetTask(ulong fleetId) : base(10f, true, false, false)
        {
            this.m_fleetId = fleetId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetDismissAck += new Action<int>(this.OnGuildFleetDismissAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sends the dismiss request for the stored id, short-circuiting to false when the
            // context is missing.
            return ((playerContext != null) && playerContext.SendGuildFleetDismissReq(this.m_fleetId));
        }

        private void OnGuildFleetDismissAck(int result)
        {
            // Records the dismiss reply code, then stops the task.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetDismissAck -= new Action<int>(this.OnGuildFleetDismissAck);
            }
        }

        public int Result =>
            this.m_result;
    }

    /// <summary>
    /// Needs both the fleet id and the new name, which travel together in one request.
    /// </summary>
    public class GuildFleetRenameReqNetTask : NetWorkTransactionTask
    {
        private int m_result;
        private ulong m_fleetId;
        private string m_fleetName;

        public GuildFleetRenameReqNetTask(ulong fleetId, string fleetName) : base(10f, true, false, false)
        {
            this.m_fleetId = fleetId;
            // Stored without validation; the name reaches the send call exactly as passed.
            this.m_fleetName = fleetName;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildFleetRenameAck += new Action<int>(this.OnGuildFleetRenameAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Both stored values go out in one call; no request is sent if the player context is
            // unavailable.
            return ((playerContext != null) && playerContext.SendGuildFleetRenameReq(this.m_fleetId, this.m_fleetName));
        }

        private void OnGuildFleetRenameAck(int result)
        {
            // Keeps the rename reply code before stopping.
            this.m_result = result;
            base.Stop();
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Detaches the rename handler using delegate equality by target and method.
                playerContext.EventOnGuildFleetRenameAck -= new Action<int>(this.OnGuildFleetRenameAck);
            }
        }

        /// <summary>
        /// Offers no separate flag for whether a reply arrived, so 0 also stands for no reply yet.
        /// </summary>
        public int Result =>
            this.m_result;
    }
}

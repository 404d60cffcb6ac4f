/*
 * Sends a request for the guild member list and waits for the server's acknowledgement.
 * RegisterNetworkEvent subscribes OnGuildMemberlistInfo to the player context's member-list ack
 * event, and UnregisterNetworkEvent removes that same handler. StartNetWorking sends the request.
 * When the ack arrives, the handler stores the result code and calls Stop. If the player context
 * is not a ProjectXPlayerContext, no handler is attached and StartNetWorking returns false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildMemberListInfoReqNetTask : NetWorkTransactionTask
	{
		public int Result
		{
			get;
			private set;
		}

		public GuildMemberListInfoReqNetTask()
			: base(10f, true, false, false)
		{
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnGuildMemberListAck += OnGuildMemberlistInfo;
			}
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnGuildMemberListAck -= OnGuildMemberlistInfo;
			}
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				// The send call's boolean becomes the return value of StartNetWorking.
				return projectXPlayerContext.SendGuidMemberListInfoReq();
			}
			return false;
		}

		protected void OnGuildMemberlistInfo(int result)
		{
			// Result is set before Stop so that code reading Result after the task stops sees the
			// server's code.
			Result = result;
			Stop();
		}
	}
}

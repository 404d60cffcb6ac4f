/*
 * Asks the server to remove one guild member, identified by the user id given to the constructor,
 * and waits for the removal acknowledgement. RegisterNetworkEvent and UnregisterNetworkEvent add
 * and remove OnMemberRemove on the player context's remove-ack event. StartNetWorking sends the
 * stored id. The handler records the server's result code and then calls Stop. If the player
 * context is not a ProjectXPlayerContext, nothing is subscribed and the send reports false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildMemberRemoveReqNetTask : NetWorkTransactionTask
	{
		private string m_playerGameUserId;

		public int Result
		{
			get;
			private set;
		}

		public GuildMemberRemoveReqNetTask(string playerGameUserId)
			: base(10f, true, false, false)
		{
			// The id is kept so the request can be sent later, when StartNetWorking runs, not at
			// construction.
			m_playerGameUserId = playerGameUserId;
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnGuildMemberRemoveAck += OnMemberRemove;
			}
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnGuildMemberRemoveAck -= OnMemberRemove;
			}
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				// The send call's boolean becomes the return value of StartNetWorking.
				return projectXPlayerContext.SendGuildMemberRemove(m_playerGameUserId);
			}
			return false;
		}

		private void OnMemberRemove(int result)
		{
			// Result is assigned before Stop, so it is already valid once the task has stopped.
			Result = result;
			Stop();
		}
	}
}

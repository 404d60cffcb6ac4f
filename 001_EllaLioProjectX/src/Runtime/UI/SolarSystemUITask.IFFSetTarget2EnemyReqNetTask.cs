/*
 * Sends a request that marks a target object as an enemy, passing the target's old IFF state, and
 * waits for the matching acknowledgement, whose integer result it keeps. RegisterNetworkEvent
 * subscribes the ack handler, StartNetWorking sends the request, OnIFFSetTarget2EnemyAck stores
 * the result and stops the task, and UnregisterNetworkEvent detaches the handler. If the current
 * player context is not a ProjectXPlayerContext, no handler is attached and StartNetWorking
 * reports failure.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class IFFSetTarget2EnemyReqNetTask : NetWorkTransactionTask
	{
		public int Result
		{
			get
			{
				return this.m_result;
			}
		}

		public IFFSetTarget2EnemyReqNetTask(int oldIffState, uint targetObjectId) : base(10f, false, false, true)
		{
			this.m_oldIFFState = oldIffState;
			this.m_targetObjectId = targetObjectId;
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnIFFSetTarget2EnemyAck += this.OnIFFSetTarget2EnemyAck;
			}
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnIFFSetTarget2EnemyAck -= this.OnIFFSetTarget2EnemyAck;
			}
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// Short-circuits to false without sending when the context has the wrong type;
			// otherwise the send call's own return value decides whether networking started.
			return projectXPlayerContext != null && projectXPlayerContext.SendIFFSetTarget2EnemyReq(this.m_oldIFFState, this.m_targetObjectId);
		}

		protected void OnIFFSetTarget2EnemyAck(int result)
		{
			// The result is stored before Stop so Result already holds the server's value once the
			// task has stopped.
			this.m_result = result;
			base.Stop();
		}

		private int m_oldIFFState;

		private readonly uint m_targetObjectId;

		private int m_result;
	}
}

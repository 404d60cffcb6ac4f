/*
 * Sends a request to add experience to a hired captain by using an item, then waits for the
 * matching acknowledgement from the player context. RegisterNetworkEvent subscribes to the ack
 * event, and StartNetWorking sends the request and returns whether sending succeeded. The ack
 * handler records the result and the experience added, then stops the task, and
 * UnregisterNetworkEvent removes the subscription.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class HiredCaptainAddExpByItemReqNetTask : NetWorkTransactionTask
	{
		public ulong m_captainInstanceId;

		public int m_itemId;

		public int m_itemCount;

		/// <summary>
		/// Stays -1 unless an ack arrives, so -1 tells the caller that no server result was
		/// received.
		/// </summary>
		public int CaptainAddExpResult { get; private set; }

		public int m_expAdded;

		public HiredCaptainAddExpByItemReqNetTask(ulong captainInstanceId, int itemId, int itemCount)
			: base(10f)
		{
			m_captainInstanceId = captainInstanceId;
			m_itemId = itemId;
			m_itemCount = itemCount;
			CaptainAddExpResult = -1;
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnHiredCaptainAddExpByItemAck += OnAddExpByItemAck;
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnHiredCaptainAddExpByItemAck -= OnAddExpByItemAck;
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			return projectXPlayerContext.SendHiredCaptainAddExpByItemReq(m_captainInstanceId, m_itemId, m_itemCount);
		}

		private void OnAddExpByItemAck(int result, ulong captainInstanceId, int expAdded, int upLevel)
		{
			CaptainAddExpResult = result;
			m_expAdded = expAdded;
			Stop();
		}
	}
}

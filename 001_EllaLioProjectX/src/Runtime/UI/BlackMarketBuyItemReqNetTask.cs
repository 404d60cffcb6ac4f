/*
 * Sends one black-market purchase request and waits for the server's acknowledgement. It
 * subscribes to the player context's ack event, then sends the shop item id and count. When the
 * ack arrives, it stores the result code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class BlackMarketBuyItemReqNetTask : NetWorkTransactionTask
	{
		private int m_result;
		private readonly int m_shopItemId;
		private readonly int m_shopItemCount;

		/// <summary>
		/// The constructor only records what to buy; nothing is sent until the base task calls
		/// StartNetWorking.
		/// </summary>
		public BlackMarketBuyItemReqNetTask(int shopItemId, int shopItemCount)
			: base(10f, true, false, false)
		{
			m_shopItemId = shopItemId;
			m_shopItemCount = shopItemCount;
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnBlackMarketBuyItemAck += OnBlackMarketBuyItemAck;
			}
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				projectXPlayerContext.EventOnBlackMarketBuyItemAck -= OnBlackMarketBuyItemAck;
			}
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (projectXPlayerContext != null)
			{
				// The send's return value becomes the start result; if the player context is not a
				// ProjectXPlayerContext, nothing is sent and false is returned.
				return projectXPlayerContext.SendBlackMarketBuyItemReq(m_shopItemId, m_shopItemCount);
			}
			return false;
		}

		private void OnBlackMarketBuyItemAck(int result)
		{
			// Result is stored before Stop so that code reacting to the stop can already read the
			// server's code.
			Result = result;
			Stop();
		}

		public int Result
		{
			get
			{
				return m_result;
			}
			private set
			{
				m_result = value;
			}
		}
	}
}

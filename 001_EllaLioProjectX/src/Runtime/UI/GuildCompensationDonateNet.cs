/*
 * Sends a donate request for a guild compensation, made of an instance id, an index and a
 * LossCompensation value, and keeps the server's reply. The three constructor arguments are stored
 * read-only and passed unchanged in StartNetWorking. RegisterNetworkEvent and
 * UnregisterNetworkEvent add and remove OnAck on the player context's donate acknowledgement
 * event, and OnAck records the reply in Ack and stops the task.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System.Diagnostics;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildCompensationDonateNet : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
	{
		private readonly ulong m_instanceId;
		private readonly int m_index;
		private readonly LossCompensation m_loss;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GuildCompensationDonateAck m_ack;

		public GuildCompensationDonateAck Ack
		{
			get
			{
				return this.m_ack;
			}
			set
			{
				this.m_ack = value;
			}
		}

		public GuildCompensationDonateNet(ulong instanceId, int index, LossCompensation loss)
			: base(10f, true, false, false)
		{
			this.m_instanceId = instanceId;
			this.m_index = index;
			this.m_loss = loss;
		}

		protected override bool StartNetWorking()
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.SendGuildCompensationDonateReq(this.m_instanceId, this.m_index, this.m_loss);

			return base.StartNetWorking();
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationDonateAck += new Action<GuildCompensationDonateAck>(this.OnAck);
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// Removing a newly built delegate still detaches the handler added in
			// RegisterNetworkEvent, because C# delegates compare equal when their target and
			// method match.
			projectXPlayerContext.EventOnGuildCompensationDonateAck -= new Action<GuildCompensationDonateAck>(this.OnAck);
		}

		private void OnAck(GuildCompensationDonateAck ack)
		{
			// The reply is not matched against m_instanceId or m_index; any donate acknowledgement
			// the context raises while subscribed is stored here and stops this task.
			this.Ack = ack;
			this.Stop();
		}
	}
}

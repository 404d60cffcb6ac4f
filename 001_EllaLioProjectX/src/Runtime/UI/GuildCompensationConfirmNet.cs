/*
 * Confirms a guild compensation for one instance id as a network transaction task and keeps the
 * server's reply. RegisterNetworkEvent subscribes OnAck to the player context's acknowledgement
 * event, and StartNetWorking sends the request. OnAck stores the reply in Ack and stops the task,
 * so callers read Ack once the task has ended.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System.Diagnostics;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildCompensationConfirmNet : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
	{
		private readonly ulong m_instanceId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GuildCompensationConfirmAck m_ack;

		public GuildCompensationConfirmAck Ack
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

		public GuildCompensationConfirmNet(ulong instanceId)
			: base(10f, true, false, false)
		{
			this.m_instanceId = instanceId;
		}

		protected override bool StartNetWorking()
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// Requires GameManager's PlayerContext to be a ProjectXPlayerContext; otherwise the as
			// cast yields null and this call throws.
			projectXPlayerContext.SendGuildCompensationConfirmReq(this.m_instanceId);
			return base.StartNetWorking();
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationConfirmAck += new Action<GuildCompensationConfirmAck>(this.OnAck);
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationConfirmAck -= new Action<GuildCompensationConfirmAck>(this.OnAck);
		}

		private void OnAck(GuildCompensationConfirmAck ack)
		{
			// Ack is set before Stop so it already holds the reply when the task ends.
			this.Ack = ack;
			this.Stop();
		}
	}
}

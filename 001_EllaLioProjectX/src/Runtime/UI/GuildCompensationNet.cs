/*
 * Requests the guild compensation for one instance id through a request and acknowledgement pair
 * run as a network transaction task. The id is fixed at construction and sent from
 * StartNetWorking. OnAck is attached to the player context's event in RegisterNetworkEvent and
 * detached in UnregisterNetworkEvent; it saves the reply in Ack and stops the task.
 */
using System;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using System.Diagnostics;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildCompensationNet : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
	{
		private readonly ulong m_instanceId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GuildCompensationAck m_ack;

		public GuildCompensationAck Ack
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

		public GuildCompensationNet(ulong instanceId)
			: base(10f, true, false, false)
		{
			this.m_instanceId = instanceId;
		}

		protected override bool StartNetWorking()
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.SendGuildCompensationReq(this.m_instanceId);

			return base.StartNetWorking();
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationAck += new Action<GuildCompensationAck>(this.OnAck);
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			// The local variable shares its type's name; the cast still needs the context to be a
			// ProjectXPlayerContext or the next line throws.
			ProjectXPlayerContext ProjectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			ProjectXPlayerContext.EventOnGuildCompensationAck -= new Action<GuildCompensationAck>(this.OnAck);
		}

		private void OnAck(GuildCompensationAck ack)
		{
			// Stored before Stop so the reply is in place when the task ends.
			this.Ack = ack;
			this.Stop();
		}
	}
}

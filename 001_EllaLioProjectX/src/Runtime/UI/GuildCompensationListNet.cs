/*
 * Requests the guild compensation list from the server and holds the reply once it arrives. It
 * takes no arguments. StartNetWorking sends the list request through the player context, and
 * OnAck, subscribed in RegisterNetworkEvent and removed in UnregisterNetworkEvent, stores the
 * reply in Ack and stops the task.
 */
using System;
using EllaLio.ProjectX.Protocol;
using System.Diagnostics;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildCompensationListNet : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GuildCompensationListAck m_ack;

		public GuildCompensationListAck Ack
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

		/// <summary>
		/// Passes the same fixed base arguments as the other compensation tasks, since the list
		/// request needs no input of its own.
		/// </summary>
		public GuildCompensationListNet()
			: base(10f, true, false, false)
		{
		}

		protected override bool StartNetWorking()
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.SendGuildCompensationListReq();

			return base.StartNetWorking();
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationListAck += new Action<GuildCompensationListAck>(this.OnAck);
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationListAck -= new Action<GuildCompensationListAck>(this.OnAck);
		}

		private void OnAck(GuildCompensationListAck ack)
		{
			// Until this runs Ack keeps its default value, so it should be read only after the
			// task stops.
			this.Ack = ack;
			this.Stop();
		}
	}
}

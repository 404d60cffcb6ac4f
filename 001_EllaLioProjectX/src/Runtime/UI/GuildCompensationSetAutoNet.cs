/*
 * Sets the guild compensation auto flag on the server and keeps the acknowledgement. The flag
 * given to the constructor is sent in StartNetWorking. OnGuildCompensationSetAutoAck is hooked to
 * the player context's event during RegisterNetworkEvent and unhooked in UnregisterNetworkEvent;
 * it writes the reply to Ack and stops the task.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class GuildCompensationSetAutoNet : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
	{
		private bool m_isAuto;
		/// <summary>
		/// Written only by the acknowledgement handler; read it after the task stops, because
		/// before that it holds its default.
		/// </summary>
		public GuildCompensationSetAutoAck Ack;

		public GuildCompensationSetAutoNet(bool auto)
			: base(10f, true, false, false)
		{
			this.m_isAuto = auto;
		}

		protected override bool StartNetWorking()
		{
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// Sends the value captured at construction; m_isAuto is not changed anywhere else in
			// this class.
			projectXPlayerContext.SendGuildCompensationSetAutoReq(this.m_isAuto);
			return base.StartNetWorking();
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationSetAutoAck += new Action<GuildCompensationSetAutoAck>(this.OnGuildCompensationSetAutoAck);
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnGuildCompensationSetAutoAck -= new Action<GuildCompensationSetAutoAck>(this.OnGuildCompensationSetAutoAck);
		}

		private void OnGuildCompensationSetAutoAck(GuildCompensationSetAutoAck ack)
		{
			this.Ack = ack;
			this.Stop();
		}
	}
}

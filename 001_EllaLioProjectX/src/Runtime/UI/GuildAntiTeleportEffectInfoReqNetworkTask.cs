/*
 * Asks the server for guild anti-teleport effect information with no arguments, and reports
 * through an optional callback whether the reply code was 0. It follows the same flow as the
 * activate request. StartTask subscribes to the stop event, the base task registers the
 * acknowledgement handler and sends, and the handler stores the code and stops the task.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ZendaNex.Runtime.TaskNs;
	using EllaLio.ProjectX.PlayerContext;
	using System;

	public class GuildAntiTeleportEffectInfoReqNetworkTask : NetWorkTransactionTask
	{
		private int m_result;

		public GuildAntiTeleportEffectInfoReqNetworkTask()
			: base(10f, true, false, false)
		{
		}

		public static void StartTask(Action<bool> callBack = null)
		{
			GuildAntiTeleportEffectInfoReqNetworkTask reqTask = new GuildAntiTeleportEffectInfoReqNetworkTask();
			// Invoked only if the task stopped without a network error; the bool is Result == 0,
			// so any nonzero code yields false.
			reqTask.EventOnStop += delegate (Task task)
			{
				GuildAntiTeleportEffectInfoReqNetworkTask networtTask = task as GuildAntiTeleportEffectInfoReqNetworkTask;
				if (networtTask != null && !networtTask.IsNetworkError)
				{
					if (callBack != null)
					{
						callBack(networtTask.Result == 0);
					}
				}
			};
			reqTask.Start(null, null);
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (playerContext != null)
			{
				playerContext.EventOnGuildAntiTeleportEffectInfoAck += OnGuildAntiTeleportEffectInfoAck;
			}
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (playerContext != null)
			{
				playerContext.EventOnGuildAntiTeleportEffectInfoAck -= OnGuildAntiTeleportEffectInfoAck;
			}
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			return playerContext != null && playerContext.SendGuildAntiTeleportEffectInfoReq();
		}

		private void OnGuildAntiTeleportEffectInfoAck(int result)
		{
			m_result = result;
			// A failing code opens an error tip here, before Stop triggers the callback.
			if (result != 0)
			{
				TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
			}
			Stop();
		}

		public int Result { get { return m_result; } }
	}
}

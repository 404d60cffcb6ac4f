/*
 * Sends a request to retire a hired captain, passing the chosen feat id and book count, and keeps
 * the server's reply. Registering subscribes to the player context's retire acknowledgement and
 * unregistering removes that handler. The acknowledgement handler stores the result code, the
 * retired captain and the store item updates, then stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class HiredCaptainRetireReqNetTask : NetWorkTransactionTask
	{
		public ulong CaptainInstanceId
		{
			get;
			private set;
		}

		public int CaptainRetireResult
		{
			get;
			private set;
		}

		public Common.LBStaticHiredCaptain RetiredCaptain
		{
			get;
			private set;
		}

		public List<StoreItemUpdateInfo> StoreItemUpdateInfoList
		{
			get;
			private set;
		}

		public int m_selFeatId;

		public int m_featBookCount;

		public HiredCaptainRetireReqNetTask(ulong captainInstanceId, int featId, int featBookCount)
			: base(10f)
		{
			CaptainInstanceId = captainInstanceId;
			m_selFeatId = featId;
			m_featBookCount = featBookCount;
			// Stays -1 until an acknowledgement arrives, so a caller can tell when no result was
			// recorded.
			CaptainRetireResult = -1;
		}

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			// Assumes the player context is a ProjectXPlayerContext; any other type makes the cast
			// null and the subscription throws.
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnHiredCaptainRetireAck += OnCaptainRetireAck;
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			projectXPlayerContext.EventOnHiredCaptainRetireAck -= OnCaptainRetireAck;
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			ulong captainInstanceId = CaptainInstanceId;
			int featId = m_selFeatId;
			// Whatever the send call returns is passed on as the start result.
			return playerCtx.SendHiredCaptainRetireReq(captainInstanceId, featId, m_featBookCount);
		}

		private void OnCaptainRetireAck(int result, Common.LBStaticHiredCaptain retiredCaptain, List<StoreItemUpdateInfo> itemInfoList)
		{
			CaptainRetireResult = result;
			RetiredCaptain = retiredCaptain;
			StoreItemUpdateInfoList = itemInfoList;
			// The fields are set before Stop, so code that runs when the task finishes already
			// sees the reply.
			Stop();
		}
	}
}

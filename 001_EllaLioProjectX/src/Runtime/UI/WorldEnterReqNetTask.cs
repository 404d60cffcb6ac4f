/*
 * Sends the enter-world request and waits for the server's outcome. Three player-context events
 * are hooked. A non-zero acknowledgement ends the task as a failure. A zero acknowledgement only
 * records the code and keeps the task running until a space-station or space-enter notification
 * arrives and names where the player landed. The outcome is left in ResultState, and the
 * acknowledgement code in m_result.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using SLua;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


namespace EllaLio.ProjectX.Runtime.UI
{
	[CustomLuaClass]
	public class WorldEnterReqNetTask : NetWorkTransactionTask
	{
		public enum WorldEnterReqResultState
		{
			None,
			SpaceStationEnter,
			SpaceEnter,
			EnterWorldFailed,
		}

		/// <summary>
		/// Stays None while waiting; whichever handler ends the task sets it.
		/// </summary>
		private WorldEnterReqResultState m_resultState = WorldEnterReqResultState.None;

		/// <summary>
		/// isInLoginUITask: the login screen handles a lost connection itself; elsewhere the game
		/// logs in again by session and sends the request once more.
		/// </summary>
		public WorldEnterReqNetTask(bool isInLoginUITask)
			: base(10f, true, !isInLoginUITask, false)
		{
		}
		/// <summary>
		/// Code from the acknowledgement; 0 means accepted and any other value means failure, per
		/// OnWorldEnterAck.
		/// </summary>
		public int m_result;

		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			playerCtx.EventOnWorldEnterAck += OnWorldEnterAck;
			playerCtx.EventOnSpaceStationEnterNtf += OnSpaceStationEnterNtf;
			playerCtx.EventOnSpaceEnterNtf += OnSpaceEnterNtf;
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			playerCtx.EventOnWorldEnterAck -= OnWorldEnterAck;
			playerCtx.EventOnSpaceStationEnterNtf -= OnSpaceStationEnterNtf;
			playerCtx.EventOnSpaceEnterNtf -= OnSpaceEnterNtf;
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			return playerCtx.SendWorldEnterReq();
		}

		protected void OnSpaceStationEnterNtf(Protocol.SpaceStationEnterNtf msg)
		{
			Debug.Log("WorldEnterReqNetTask::OnSpaceStationEnterNtf");
			m_resultState = WorldEnterReqResultState.SpaceStationEnter;
			Stop();
		}

		/// <summary>
		/// isLeaveStation is not used; any space entry counts the same.
		/// </summary>
		protected void OnSpaceEnterNtf(bool isLeaveStation)
		{
			Debug.Log("WorldEnterReqNetTask::OnSpaceEnterNtf");
			m_resultState = WorldEnterReqResultState.SpaceEnter;
			Stop();
		}

		protected void OnWorldEnterAck(int res)
		{
			Debug.Log("WorldEnterReqNetTask::OnWorldEnterAck");
			m_result = res;
			// A zero code does not stop the task: success is confirmed only by a later enter
			// notification.
			if (res != 0)
			{
				m_resultState = WorldEnterReqResultState.EnterWorldFailed;
				Stop();
			}
		}

		public WorldEnterReqResultState ResultState
		{
			get { return m_resultState; }
			set { m_resultState = value; }
		}

	}
}

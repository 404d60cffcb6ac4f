/*
 * Sends one request to set a hired captain's current ship, then waits for the player context's
 * acknowledgement event. The base task drives the order: RegisterNetworkEvent subscribes
 * OnSetCurrShip, then StartNetWorking sends the stored captain instance id and ship id. When the
 * acknowledgement arrives, OnSetCurrShip stores its result code in SetReqResult and stops the
 * task, and UnregisterNetworkEvent removes the handler. Each member first checks its static
 * DelegateBridge; if one is set, it handles the call instead of the body.
 */
#pragma warning disable 0410,0169,0414

namespace EllaLio.ProjectX.Runtime.UI {
	using EllaLio.ZendaNex.Runtime.UI;
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ProjectX.Runtime;
	using EllaLio.ProjectX.Common;
	using EllaLio.ZendaNex.Runtime.Resource;
	using EllaLio.ProjectX.PlayerContext;
	using EllaLio.ZendaNex.Runtime.TaskNs;
	using System;
	using IL;

	public class CaptainSetCurrShipReqNetTask : NetWorkTransactionTask
	{
		/// <summary>
		/// SetReqResult starts at -1 and keeps that value until OnSetCurrShip stores an
		/// acknowledged result. The constructor's bridge runs after the fields are set and does not
		/// skip them.
		/// </summary>
		public CaptainSetCurrShipReqNetTask(ulong captainInsId, int shipId) : base(10f, true, false, false)
		{
			this.m_captainInstanceId = captainInsId;
			this.m_shipId = shipId;
			this.SetReqResult = -1;
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask._c__Hotfix_ctor)) EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask._c__Hotfix_ctor.__Gen_Delegate_Imp2371(this, captainInsId, shipId);
		}

		protected override void RegisterNetworkEvent()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_RegisterNetworkEvent)) { EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_RegisterNetworkEvent.__Gen_Delegate_Imp1(this); return; }

			base.RegisterNetworkEvent();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// While subscribed, every acknowledgement raised by the player context is taken as
			// this task's result.
			playerContext.EventOnHiredCaptainSetCurrShipAck += new Action<int>(this.OnSetCurrShip);
		}

		protected override void UnregisterNetworkEvent()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_UnregisterNetworkEvent)) { EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_UnregisterNetworkEvent.__Gen_Delegate_Imp1(this); return; }

			base.UnregisterNetworkEvent();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// Removing a newly built delegate detaches the one added in RegisterNetworkEvent,
			// because C# delegate equality compares target and method.
			playerContext.EventOnHiredCaptainSetCurrShipAck -= new Action<int>(this.OnSetCurrShip);
		}

		protected override bool StartNetWorking()
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_StartNetWorking)) { return EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_StartNetWorking.__Gen_Delegate_Imp9(this); }

			base.StartNetWorking();
			ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// The task reports the send call's bool, not the base call's.
			return playerContext.SendHiredCaptainSetCurrShipReq(this.m_captainInstanceId, this.m_shipId);
		}

		protected void OnSetCurrShip(int result)
		{
			if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_OnSetCurrShip)) { EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_OnSetCurrShip.__Gen_Delegate_Imp31(this, result); return; }

			this.SetReqResult = result;
			// The result is stored before Stop, so it is already in place when the task ends.
			base.Stop();
		}

		public int SetReqResult
		{
			get { if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_get_SetReqResult)) { return EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_get_SetReqResult.__Gen_Delegate_Imp69(this); } return this.m_setReqResult; }
			private set { if ((null != EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_set_SetReqResult)) { EllaLio.ProjectX.Runtime.UI.CaptainSetCurrShipReqNetTask.__Hotfix_set_SetReqResult.__Gen_Delegate_Imp31(this, value); return; } this.m_setReqResult = value; }
		}

		private ulong m_captainInstanceId;
		private int m_shipId;
		private int m_setReqResult;

		static DelegateBridge _c__Hotfix_ctor;
		static DelegateBridge __Hotfix_RegisterNetworkEvent;
		static DelegateBridge __Hotfix_UnregisterNetworkEvent;
		static DelegateBridge __Hotfix_StartNetWorking;
		static DelegateBridge __Hotfix_OnSetCurrShip;
		private static DelegateBridge __Hotfix_set_SetReqResult;
		private static DelegateBridge __Hotfix_get_SetReqResult;
	} // end of class CaptainSetCurrShipReqNetTask
} // end of namespace EllaLio.ProjectX.Runtime.UI

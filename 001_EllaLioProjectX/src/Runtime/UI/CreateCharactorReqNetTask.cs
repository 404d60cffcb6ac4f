/*
 * Wraps a character-creation request as a network transaction task with a 10-unit timeout. The
 * constructor stores the name, faction, profession, resource id and gender, and StartNetWorking
 * sends them through the shared player context. The acknowledgement handler records the server's
 * result code and stops the task. It is subscribed and unsubscribed in matching
 * Register/Unregister overrides on the same player context.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using SLua;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.UI
{
	[CustomLuaClass]
	public class CreateCharactorReqNetTask : NetWorkTransactionTask
	{

		private string m_charactorName;
		private ConfigData.GrandFaction m_faction;
		private ConfigData.ProfessionType m_profession;
		private int m_resId;
		private ConfigData.GenderType m_gender;
		private int _result;
		/// <summary>
		/// Result code from the create-character acknowledgement; it stays 0 until
		/// OnCreateCharactor runs, and only this class can set it.
		/// </summary>
		public int CreateCharactorResult
		{
			get { return _result; }
			private set
			{
				_result = value;
			}
		}
		
		public CreateCharactorReqNetTask(string charactorName, ConfigData.GrandFaction faction, ConfigData.ProfessionType profession, int resId, ConfigData.GenderType gender)
			: base(netWorkingTimeOut: 10)
		{
			m_charactorName = charactorName;
			m_faction = faction;
			m_profession = profession;
			m_resId = resId;
			m_gender = gender;
		}
		
		protected override void RegisterNetworkEvent()
		{
			base.RegisterNetworkEvent();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			playerCtx.EventOnCreateCharactorAck += OnCreateCharactor;
		}

		protected override void UnregisterNetworkEvent()
		{
			base.UnregisterNetworkEvent();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			playerCtx.EventOnCreateCharactorAck -= OnCreateCharactor;
		}

		protected override bool StartNetWorking()
		{
			base.StartNetWorking();
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			// The enums go out as their integer values, and the argument order differs from the
			// constructor's: gender comes before resId.
			return playerCtx.SendCreateCharactorReq(m_charactorName, (int)m_faction, (int)m_profession, (int)m_gender, m_resId);
		}


		protected void OnCreateCharactor(int result)
		{
			CreateCharactorResult = result;
			Stop();
		}

	}
}

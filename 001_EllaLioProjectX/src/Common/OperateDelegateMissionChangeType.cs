namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Working and Invading are states during the mission; Complete, Cancel and CancelByPlayer end
	/// it; Balance is the settlement.
	/// </summary>
	public enum OperateDelegateMissionChangeType : int
    {
		///发生事件
		Occur = 1,

		///进行中
		Working = 2,
	
		///侵袭中
		Invading = 3,

		///完成
		Complete = 4,

		///取消
		Cancel = 5,
		/// <summary>
		/// Kept apart from Cancel, so a cancel by the player can be told from one by the system.
		/// </summary>
		CancelByPlayer = 6,

		///结算
		Balance = 7,
	}
}

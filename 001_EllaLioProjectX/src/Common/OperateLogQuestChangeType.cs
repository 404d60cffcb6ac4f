namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Values start at 1; 0 is not a valid quest change.
	/// </summary>
	public enum OperateLogQuestChangeType : int
    {
		///<summary>
		///添加到了任务接取列表中
		///</summary>
		AddToAcceptList = 1,

		///<summary>
		///接受
		///</summary>
		Accept = 2,
		

		///<summary>
		///取消
		///</summary>
		Cancel = 3,
	
		///<summary>
		///完成
		///</summary>
		Complete = 4,
	
		///<summary>
		///失败
		///</summary>
		Fail = 5,

		/// <summary>
		/// 重试接受
		/// </summary>
		Retry = 6,

	};
}

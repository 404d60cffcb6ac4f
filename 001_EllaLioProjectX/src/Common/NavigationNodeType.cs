namespace EllaLio.ProjectX.Common
{
	/// <summary>
	/// Values are explicit, so members can be reordered without changing stored or sent numbers.
	/// </summary>
	public enum NavigationNodeType : int
    {
		None = 0,

		/// <summary>
		/// 空间站对象 
		/// </summary>
		SpaceStation = 1,
		/// <summary>
		/// 空间站里面的，准备进入空间站
		/// </summary>
		EnterSpaceStation = 2,
		/// <summary>
		/// 星门 
		/// </summary>
		StarGate = 3,
		/// <summary>
		/// 星系里面的，准备使用星门
		/// </summary>
		UseStarGate = 4,

		/// <summary>
		/// 宇宙对象
		/// </summary>
		Celestial = 5,
		/// <summary>
		/// 固定布置的对象 
		/// </summary>
		StaticScene = 6,
		/// <summary>
		/// 情报网络中的Pvp信标 
		/// </summary>
		PVPSignal = 7,
		/// <summary>
		/// 动态生成的剧情信标，比如迷雾中的钱
		/// </summary>
		QuestScene = 8,
		/// <summary>
		/// 直接目标未太阳系 
		/// </summary>
		SolarSystem = 9,

		/// <summary>
		/// 队友
		/// </summary>
		TeamMember = 10,
		/// <summary>
		/// 寻路到空间站附近
		/// </summary>
		GlobalScene = 11,
		/// <summary>
		/// 虫洞回程点
		/// </summary>
		WormholeBackPoint = 12,
		/// <summary>
		/// 营救信标
		/// </summary>
		PVPInvadeRescue = 13,
		/// <summary>
		/// 虫洞出入口
		/// </summary>
		WormholeGate = 14,
		/// <summary>
		/// 稀有虫洞出入口
		/// </summary>
		RareWormholeGate = 15,

		/// <summary>
		/// 感染最终BOSS战
		/// </summary>
		InfectFinalBattle = 16,
		/// <summary>
		/// 军团行动场景
		/// </summary>
		GuildActionScene = 17,
		/// <summary>
		/// 军团哨塔
		/// </summary>
		GuildSentrySignal = 18,
		/// <summary>
		/// 军团成员
		/// </summary>
		GuildMember = 19,
		/// <summary>
		/// 空间信号
		/// </summary>
		SpaceSignal = 20,

		/// <summary>
		/// End is one past the last real type, 20; Max is 22, one above End, so the two are not the
		/// same bound.
		/// </summary>
		End = 21,
		Max = 22,
	}
}

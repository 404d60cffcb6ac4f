namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 客户端使用 星系军团战斗状态
    /// </summary>
    public enum SolarSystemGuildBattleStatus
    {
        /// <summary>
        /// 通常状态 无法进行玩家主权宣战
        /// </summary>
        DisablePlayerSovereignty = 0,

        /// <summary>
        /// 通常状态 可进行玩家主权宣战
        /// </summary>
        EnablePlayerSovereignty = 1,

        /// <summary>
        /// 处于战斗状态
        /// </summary>
        InBattleStatus = 2,

        /// <summary>
        /// 正在等待战斗开始
        /// </summary>
        WaitForBattle = 3,
    }
}

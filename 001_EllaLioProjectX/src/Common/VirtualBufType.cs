namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 虚拟Buf的类型
    /// </summary>
    public enum VirtualBufType
    {
        /// <summary>
        /// 特殊任务
        /// </summary>
        SpecialQuest = 0,

        /// <summary>
        /// 日常额外奖励任务Buf
        /// </summary>
        DailyExtraRewardQuest,

        /// <summary>
        /// 任务池任务数量Buf
        /// </summary>
        QuestPoolCount,

        /// <summary>
        /// 委托任务池任务数量
        /// </summary>
        DelegateMissionPoolCount,

        /// <summary>
        /// 玩家主权
        /// </summary>
        PlayerSovereignty,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Values are explicit. Zero is the player's own request to leave.
    /// </summary>
    public enum SceneLeaveRequestReason
    {
        /// <summary>
        /// 主动申请离开关卡
        /// </summary>
        Shuodown = 0,

        /// <summary>
        /// 任务失败
        /// </summary>
        QuestFail = 1,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 目标通知数据派发类型
    /// </summary>
    public enum TargetNoticeType
    {
        /// <summary> 无操作 </summary>
        None = 0,

        /// <summary> 敌对通常状态 </summary>
        EnemyNormal = 1,

        /// <summary> 友好通常状态 </summary>
        FriendlyNormal = 2,

        /// <summary> 交互点状态 </summary>
        Interaction = 3,

        /// <summary> 对话状态 </summary>
        Dialog = 4,
    }
}

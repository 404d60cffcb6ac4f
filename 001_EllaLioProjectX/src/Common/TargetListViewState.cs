namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 敌对目标列表的状态
    /// </summary>
    public enum TargetListViewState
    {
        /// <summary>
        /// States run from friend to enemy. Zero, the default, is Friend.
        /// </summary>
        Friend = 0,
        DiplomacyFriendly,
        DiplomacyNeutral,
        Enemy,

        /// <summary>
        /// No state known for the target; callers treat it as having no target list state.
        /// </summary>
        Invalid = -1,
    }
}

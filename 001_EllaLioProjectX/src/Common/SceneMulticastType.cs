namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 场景中数据协议的发送方式
    /// </summary>
    public enum SceneMulticastType
    {
        /// <summary>
        /// 无人关心
        /// </summary>
        None = 0,

        /// <summary>
        /// 只有owner关心
        /// </summary>
        Owner = 1,

        /// <summary>
        /// owner加上交互的队伍成员关心
        /// </summary>
        OwnerTeamMember = 2,

        /// <summary>
        /// owner所属军团关心
        /// </summary>
        GuildMember = 3,

        /// <summary>
        /// 此场景所有人关心
        /// </summary>
        All = 4,
    }
}

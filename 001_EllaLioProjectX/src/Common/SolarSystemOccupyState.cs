namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 扇区占有状态
    /// </summary>
    public enum SolarSystemOccupyState
    {
        /// <summary>
        /// 被NPC占有拒绝玩家（一般是需要前置关卡完成, 例如和平星域）
        /// </summary>
        OccupyByNpcRejectPlayer = 1,

        /// <summary>
        /// 被NPC占有允许玩家
        /// </summary>
        OccupyByNpcAcceptPlayer,

        /// <summary>
        /// 无人占有主权
        /// </summary>
        OccupybyNoOne,

        /// <summary>
        /// 玩家占有
        /// </summary>
        OccupybyPlayer
    }
}

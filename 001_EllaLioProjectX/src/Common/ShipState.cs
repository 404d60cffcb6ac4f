namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 客户端表现用的飞船状态
    /// </summary>
    public enum ShipState
    {
        /// <summary>
        /// 飞船在飞船库
        /// </summary>
        InHangar,

        /// <summary>
        /// 飞船在空间中与操作者一起
        /// </summary>
        InSpaceWithPlayer,

        /// <summary>
        /// 飞船在空间站中与操作员一起
        /// </summary>
        InStationWithPlayer
    }
}

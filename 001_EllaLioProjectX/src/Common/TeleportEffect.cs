namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 本地传送特效的种类, 客户端使用的传送特效种类
    /// </summary>
    public enum TeleportEffect
    {
        /// <summary>
        /// 默认的除入口门以外传送特效
        /// </summary>
        StarGateDefault = 0,

        /// <summary>
        /// 默认的传送隧道传送特效，旗舰和星门传送使用
        /// </summary>
        FadeInOut,

        /// <summary>
        /// 跳跃传送隧道的传送特效
        /// </summary>
        JumpingTunnel,

        /// <summary>
        /// 旗舰传送特效
        /// </summary>
        FlagShipTeleport,

        /// <summary>
        /// 隧道E击穿跳阶段特效，不用于传送了
        /// </summary>
        JumpingByTeleportTunnel,
    }
}

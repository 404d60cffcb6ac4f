namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Zero means not destroyed, so a default value reads as None.
    /// </summary>
    public enum ShipDestroyState
    {
        /// <summary>
        /// 没有被摧毁
        /// </summary>
        None = 0,

        /// <summary>
        /// 被PVE目标摧毁
        /// </summary>
        PVEDestroy = 1,

        /// <summary>
        /// 被PVP玩家摧毁
        /// </summary>
        PVPDestroy = 2,

        /// <summary>
        /// The ship was used up by a ship upgrade; it leaves the hangar for good.
        /// </summary>
        ShipDestroyState_OnShipUpgrade = 3,

        /// <summary>
        /// Names that callers use for the not-destroyed state; all equal None.
        /// </summary>
        Normal = None,
        NotDestroyed = None,
        ShipDestroyState_Normal = None,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 飞船播放的独立动画类型, 非Idle动画
    /// </summary>
    public enum ShipAnimationType
    {
        /// <summary>
        /// 超级武器装备动画
        /// </summary>
        SuperWeaponEquipLoop = 1,

        /// <summary>
        /// Max follows the last real type, so insert new types before it.
        /// </summary>
        Max
    }
}

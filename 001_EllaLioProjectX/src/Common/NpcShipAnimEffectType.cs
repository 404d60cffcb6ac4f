namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// None is 0 and is the default value, so no effect plays unless a type is set.
    /// </summary>
    public enum NpcShipAnimEffectType
    {
        None = 0,
        
        /// 播放假的 JumpIn 表现
        FakeJumpIn,
        
        /// 播放假的 JumpOut 效果
        FakeJumpOut,
        
        /// 播放假的 消失，进入隐身状态 效果
        FakeFadeIn4Invisible,
        
        // 自定义特效
        Custom0,
        
        // 自定义特效
        Custom1,
        
        // 自定义特效
        Custom2,
        
        // 自定义特效
        Custom3,
    }
}

using System;

namespace EllaLio.ProjectX.Common
{
    [Flags]
    public enum SyncEventFlag : uint
    {
        /// <summary>
        /// The enum is backed by uint and each event is one bit, so several events can arrive
        /// together in one value.
        /// </summary>
        None            = 0,

        /// <summary>
        /// 盾破了
        /// </summary>
        ShieldBroken    = 0x1, 

        /// <summary>
        /// 死了
        /// </summary>
        Dead            = 0x1 << 1,

        /// <summary>
        /// 进入战斗状态
        /// </summary>
        EnterFight      = 0x1 << 2,

        /// <summary>
        /// 离开战斗状态
        /// </summary>
        LeaveFight      = 0x1 << 3,
    }
}

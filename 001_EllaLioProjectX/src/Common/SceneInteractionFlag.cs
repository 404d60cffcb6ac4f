using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 交互组件标记
    /// </summary>
    [Flags]
    public enum SceneInteractionFlag
    {
        /// <summary>
        /// Bits combine freely. Default sets all four bits, and TalkDefault drops only AutoClear,
        /// so a talk point stays after the interaction.
        /// </summary>
        None = 0,

        /// <summary>
        /// 这个交互节点在战斗中禁用
        /// </summary>
        DisableInFight = 1 << 0,

        /// <summary>
        /// 只对剧情owner有效
        /// </summary>
        OnlySceneOwner = 1 << 1,

        /// <summary>
        /// 交互完成之后移除交互点
        /// </summary>
        AutoClear = 1 << 2,

        /// <summary>
        /// 交互时，停止飞船
        /// </summary>
        AutoStopShip = 1 << 3,

        /// <summary>
        /// 默认值
        /// </summary>
        Default = DisableInFight | OnlySceneOwner | AutoClear | AutoStopShip,

        /// <summary>
        /// 对话的默认值
        /// </summary>
        TalkDefault = DisableInFight | OnlySceneOwner | AutoStopShip,
    }
}

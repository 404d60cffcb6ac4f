using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 飞船姿态获取请求， 用于飞船初始化姿态时的参数
    /// </summary>
    [Serializable]
    public struct ShipPoseRequest
    {

        /// <summary>
        /// 姿态获取请求类型
        /// </summary>
        public ReqType m_type;

        public uint m_objId;

        /// <summary>
        /// None is the first value, so a default request carries no special pose source.
        /// </summary>
        public enum ReqType
        {
            /// <summary>
            /// 无特殊使用
            /// </summary>
            None,

            /// <summary>
            /// 跳跃站星门获取飞船姿态
            /// </summary>
            ByStarGate,

            /// <summary>
            /// 从空间站离开的时候初始化位置
            /// </summary>
            ByLeaveStation,

        }

    }
}

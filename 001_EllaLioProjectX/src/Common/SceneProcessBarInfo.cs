/*
 * Defines the kinds of scene progress bar and a serializable struct that describes one bar. The
 * struct holds the bar kind, a message id, an npc object id, a Dest.Math location, and unsigned
 * start and end times.
 */
using System;
using EllaLio.ConfigData;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 进度条显示类型
    /// </summary>
    public enum SceneProcessBarType
    {
        DistancePlayerToNpc = 0,                // 玩家和npc的距离
        DistancePlayerToDummyLoc,               // 玩家和一个点的距离
        DistanceNpcToDummyLoc,                  // 某个npc和一个点的距离
        TimeOut,                        // 时间到了
        NpcHP,                          // npc的血量
        TimeOutPercentage,              // 地裂
        Custom,                         // 自定义信息
        NpcShield,                      // npc的护盾信息
        NpcArmor,                       // npc的护甲信息
    }

    [Serializable]
    public struct SceneProcessBarInfo
    {
        /// <summary>
        /// Takes a SceneProcessBarType value; the values start at DistancePlayerToNpc = 0 and count
        /// up in declaration order.
        /// </summary>
        public SceneProcessBarType m_type;
        public int m_messageId;
        public uint m_npcObjId;

        public Vector3D m_location;
        public uint m_startTime;
        public uint m_endTime;
    }
}

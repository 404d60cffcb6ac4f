/*
 * Kinds of movement module a simulated ship can run. The members take 0 to 13 in order, so
 * inserting or reordering changes the number each name maps to, which matters wherever the
 * Serializable value is stored.
 */
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public enum MovementModuleType
    {
        ToDirection,    // 移动到方向
        ToDirection4JumpPrepare,    // 准备跳跃的转方向移动模组
        ToLocation,     // 移动到位置
        ToLocationAndStop,  // 移动到位置后停下
        ToEnterStation,
        ToUseStarGate,
        ArroundTarget,
        ArroundLocation,
        AwayFromTarget,
        HoldDistanceToTarget, // 与目标保持一定距离射击
        HoldOffsetToTarget, // 用于与目标保持一定偏移飞行
        StopSelfShip,   // 停下自己的飞船
        CloseToTarget,  // 飞向目标点
        Jumping,    // 跳跃移动
    }
}

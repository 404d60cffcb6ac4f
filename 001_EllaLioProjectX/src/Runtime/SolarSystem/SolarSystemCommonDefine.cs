/*
 * Solar-system constants and enums: camera and platform offset values, the ways of entering a
 * solar system, two field kinds, and the resource path of the ship drop-box pickup effect.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.Utils;
using Random = UnityEngine.Random;
using Dest.Math;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// These are const, so their values are compiled into every caller; after one changes,
    /// assemblies that use it must be rebuilt to see the new value.
    /// </summary>
    public static class SolarSystemCameraDefine
    {
        public const float CameraNearPlaneDistance = 0.3f;
        public const float CameraZOffsetMinMulti = 1f;
        public const float CameraZOffsetMaxMulti = 35f;
        public const float PlatformMaxZOffsetForJumpMulti = 15f;
        public const float PlatformDefaultZOffsetForJumpMulti = 5f;
        public const float PlatformYOffsetMinMulti = 0f;    // 平台Y轴偏移的最小值(根据scale计算得到)
        public const float PlatformYOffsetMaxMulti = 1.5f;    // 平台Y轴偏移的最大值(根据scale计算得到)
        public const float PlatformZForYOffsetMaxMulti = 10f;    // 平台Z轴偏移大于这个值的话Y轴偏移就为0
        public const float DefaultInitCameraXDegree = 5;
        public const float DefaultInitCameraYDegree = 0;
        public const float LeaveStationInitCameraXDegree = -15;
        public const float LeaveStationInitCameraYDegree = 172f;
        public const float CameraTraceTargetDelayTime = 1.5f;
    }

    public enum EnterSolarSystemType
    {
        FromLogin,
        FromSpace,
        FromStation,
    }

    public enum FieldType
    {
        ReinforcedField,
        IonField,
    }

    public static class SpaceShipEffectResPathDefine
    {
        /// <summary>
        /// A path string; nothing here checks that the asset exists there.
        /// </summary>
        public const string ShipPickDropBoxEffectResPath = "StandardFX_ABS/NpcInteraction/Loot_Pfb";
    }
}

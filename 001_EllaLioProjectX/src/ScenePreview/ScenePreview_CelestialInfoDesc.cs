/*
 * Inspector data for a celestial body, going by its header labels: GDB location in double
 * precision, Y rotation in degrees, radius in metres and a building flag.
 */
using System;
using Dest.Math;
using ProtoBuf;
using UnityEngine;
using Vectrosity;
using Random = UnityEngine.Random;
using UObject = UnityEngine.Object;

namespace EllaLio.ProjectX.ScenePreview
{
    public class ScenePreview_CelestialInfoDesc : MonoBehaviour
    {
        [Header("星球GDB坐标")]
        public Vector3D Location;
        [Header("星球的GDB旋转(角度)")]
        public float RotateY;
        [Header("星球半径(米)")]
        public float Radius;
        [Header("是否是建筑物")]
        public bool IsBuilding;
    }

}

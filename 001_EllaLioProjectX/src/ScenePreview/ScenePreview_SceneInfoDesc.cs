/*
 * Inspector data for a scene: its GDB location in double precision and its Y rotation in degrees.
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
    public class ScenePreview_SceneInfoDesc : MonoBehaviour
    {
        [Header("场景GDB坐标")]
        public Vector3D Location;
        [Header("场景的GDB旋转(角度)")]
        public float RotateY;
    }
}

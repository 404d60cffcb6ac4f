/*
 * Places a camera rig around a chosen ship. OnApplySetting moves the rig to the ship, applies yaw
 * on yRotationRoot and pitch on xRotationRoot, then pulls Camera back along local -Z by the ship's
 * radius times zOffset. GetShipRadius estimates that radius from the ship body's skinned mesh
 * bounds or capsule collider.
 */
using System;
using EllaLio.ProjectX.Runtime.SolarSystem;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
public class SceneCameraController : MonoBehaviour {
    [Header("俯仰角(上:0-90;下：0- -90)")]
    public float xDegree;
    [Header("水平旋绕角(目标Z轴正方向，顺时针(0-360))")]
    public float yDegree;

    [Header("摄像机观察的船(手动设置)")]
    public GameObject watchShip;

    [Header("摄像机偏移(以飞船外包围球半径为单位1)")]
    public float zOffset = 1f;

    [Header("")]
    public Transform yRotationRoot;
    public Transform xRotationRoot;
    public Transform Camera;

    
    /// <summary>
    /// 参数生效
    /// </summary>
    public void OnApplySetting()
    {
        if (watchShip == null)
        {
            Debug.LogError("请设置观察飞船");
            return;
        }

        var shipDesc = watchShip.GetComponentInChildren<PrefabShipDesc>(true);
        if (shipDesc == null)
        {
            Debug.LogError("设置的飞船不是合法飞船，请重新设置");
            return;
        }

        float shipRadius = GetShipRadius( shipDesc);
        Debug.LogError("ShipRadius :" + shipRadius.ToString());
        transform.position = watchShip.transform.position;
        // Rotations are reset before Rotate is called, because Rotate adds to the current rotation
        // and repeated applies would otherwise accumulate.
        transform.rotation = Quaternion.identity;
        Debug.LogError("transform.position :" + transform.position.ToString());
        yRotationRoot.rotation = Quaternion.identity;
        xRotationRoot.rotation = Quaternion.identity;

        // Yaw is relative to the ship's heading: the ship's Y Euler angle is added, so yDegree 0
        // gives the same view of the ship however it is turned.
        yRotationRoot.Rotate(new Vector3(0,yDegree + watchShip.transform.rotation.eulerAngles.y,0));

        xRotationRoot.Rotate(new Vector3(xDegree,0,0));

        // With shipRadius 10 and zOffset 1.5, the camera sits 15 units back along the pitch root's
        // -Z.
        Camera.localPosition = new Vector3(0,0,-shipRadius* zOffset);
        Debug.LogError("Camera.localPosition :" + Camera.localPosition.ToString());
    }
    /// <summary>
    /// Uses the length of the skinned mesh's local bounds extents; for example, extents (3,4,12)
    /// give 13. Without a skinned mesh it takes the larger of half the capsule height and the
    /// capsule radius, and otherwise it returns 1.
    /// </summary>
    protected float GetShipRadius(PrefabShipDesc shipDesc)
    {
        if (shipDesc != null && shipDesc.m_shipBody!=null)
        {
            var skinned = shipDesc.m_shipBody.GetComponent<SkinnedMeshRenderer>();

            if (skinned != null)
            {
                var localBounds = skinned.localBounds;
                var extents = localBounds.extents;

                var e1 = extents.x;
                var e2 = extents.y;
                var e3 = extents.z;
                var distQuan = e1 * e1 + e2 * e2 + e3 * e3;

                return (float) Math.Sqrt(distQuan);
            }

            var capsule = shipDesc.m_shipBody.GetComponent<CapsuleCollider>();

            if (capsule != null)
            {
                return Math.Max(capsule.height * 0.5f,capsule.radius);
            }
        }

        return 1;
    }
}
}

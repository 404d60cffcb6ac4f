using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a drone bullet effect: the drone's renderers and bones, its launch curve and fly
    /// speed, and its assets by name ("DroneAsset", "DroneFormationAsset" ...).
    /// </summary>
    public class PrefabDroneDesc : PrefabResourceContainerBase
    {
        public SkinnedMeshRenderer m_droneRender;
        public SkinnedMeshRenderer m_droneFlareRender;
        public Transform m_droneBoneRoot;
        public GameObject m_droneFormationAsset;
        public AnimationCurve m_launchVelocityCurve;
        public float m_flySpeed;
    }
}

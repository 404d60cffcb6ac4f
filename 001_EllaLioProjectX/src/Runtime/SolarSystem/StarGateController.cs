/*
 * Sets up a star gate with LOD: it instantiates the gate prefab as the StarGateBody child and
 * triggers its teleport animation. It also reads teleport camera points and timings from a
 * PrefabStarGateDesc found under that child. GetPrefabStarGateDesc looks the descriptor up on
 * first use and caches it, so the body must exist before the teleport getters give results. The
 * dispatch component and the LODDispatch view both use the space station dispatch type.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class StarGateController : SpaceLODObjectController
    {
        [AutoBind("./StarGateBody", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starGateBody;
        /// <summary>
        /// Filled by GetPrefabStarGateDesc. It stays null until a descriptor is found, so failed
        /// lookups are retried on later calls.
        /// </summary>
        protected PrefabStarGateDesc m_prefabStarGateDesc;
        /// <summary>
        /// Must match a trigger parameter in the gate's Animator controller for PlayTeleportEffect
        /// to do anything.
        /// </summary>
        const string EffectAnimName = "Activate";
        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, 
            bool initActive = true, Camera camera = null)
        {
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, camera))
            {
                Debug.LogError("StarGateController.Create failed!");
                return false;
            }
            return true;
        }

        public void PlayTeleportEffect()
        {
            if (m_starGateBody != null)
            {
                // GetComponentInChildren checks the body itself before its children, and only the
                // first Animator found gets the trigger. With no body or no Animator, nothing
                // happens.
                var animator = m_starGateBody.GetComponentInChildren<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger(EffectAnimName);
                }
            }
        }

        public Transform GetTeleportStartTransform()
        {
            // Returns null when no descriptor can be found, so callers can test for a usable gate
            // here.
            if (GetPrefabStarGateDesc() == null)
            {
                return null;
            }
            return GetPrefabStarGateDesc().m_teleportCameraFadeInPosStart.transform;
        }

        public Transform GetTeleportEndTransform()
        {
            // This and the two timing getters below read the descriptor without checking it. They
            // need GetTeleportStartTransform to have returned non-null.
            return GetPrefabStarGateDesc().m_teleportCameraFadeInPosEnd.transform;
        }

        public float GetTeleportCameraLookAtStarGateTime()
        {
            return GetPrefabStarGateDesc().m_teleportCameraLookAtStarGateTime;
        }

        /// <summary>
        /// Both timings are copied straight from the descriptor on the prefab, so they are set per
        /// gate prefab.
        /// </summary>
        public float GetTeleportCameraAccMoveTime()
        {
            return GetPrefabStarGateDesc().m_teleportCameraAccMoveTime;
        }

        protected override ControllerLODDispatchBase CreateLODDispatch()
        {
            // The gate reuses the space station dispatch class and name, and hosts it on
            // m_starGateBody.
            return PrefabControllerBase.AddControllerToGameObject(
                m_starGateBody,
                "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceStationControllerLODDispatch"),
                "SpaceStationControllerLODDispatch") as ControllerLODDispatchBase;
        }

        protected virtual PrefabStarGateDesc GetPrefabStarGateDesc()
        {
            // The search runs only while the cache is empty. A failure logs and is repeated on the
            // next call, and a found descriptor is kept from then on.
            if (m_prefabStarGateDesc == null)
            {
                if (m_starGateBody != null)
                {
                    m_prefabStarGateDesc = m_starGateBody.GetComponentInChildren<PrefabStarGateDesc>();
                    if (m_prefabStarGateDesc == null)
                    {
                        // Logs the resource path so the gate prefab lacking a PrefabStarGateDesc
                        // can be identified.
                        Debug.Log("[Teleport]GetPrefabStarGateDesc::StarGateResPath: " + ClientSpaceObject.GetStarGateResPath());
                        Debug.Log("[Teleport]GetPrefabStarGateDesc::m_prefabStarGateDesc == null");
                    }
                }
                else
                {
                    Debug.Log("[Teleport]GetPrefabStarGateDesc::m_starGateBody == null");
                }
            }
            return m_prefabStarGateDesc;
        }

        protected override void InitSpaceObjectPrefab()
        {
            // A missing asset logs nothing. The body then stays absent, and the teleport getters
            // find no descriptor.
            GameObject prefab = AllocAsset<GameObject>(ClientSpaceObject.GetStarGateResPath());
            if (prefab != null)
            {
                var go = GameObject.Instantiate<GameObject>(prefab);
                go.name = "StarGateBody";
                // Parented with local values kept, then placed at the controller's origin with
                // identity rotation.
                go.transform.SetParent(this.gameObject.transform, false);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                if (m_displayNameForUI == null)
                {
                    // Fetched once and cached, with null replaced by an empty string so later
                    // reads skip the lookup.
                    m_displayNameForUI = ClientSpaceObject.GetName();
                    if (m_displayNameForUI == null)
                    {
                        m_displayNameForUI = string.Empty;
                    }
                }
                return m_displayNameForUI;
            }
        }

        public ClientStarGate ClientSpaceObject
        {
            get
            {
                // Null when the stored client object is not a ClientStarGate.
                // GetPrefabStarGateDesc's logging calls it too.
                return m_clientSpaceObject as ClientStarGate;
            }
        }

        protected SpaceStationControllerLODDispatch LODDispatch
        {
            get
            {
                // Casts the base dispatch to the station dispatch type, the same type
                // CreateLODDispatch adds.
                return m_LODDispatch as SpaceStationControllerLODDispatch;
            }
        }
    }
}

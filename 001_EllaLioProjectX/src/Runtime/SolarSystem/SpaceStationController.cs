/*
 * Sets up a space station with LOD. After the base Create succeeds, it instantiates the station
 * prefab as the SpaceStationBody child, and the LOD dispatch component is added to that child. The
 * child name matches the AutoBind path on m_spaceStationBody. Typed properties expose the base
 * class's stored client object and dispatch as station types.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ClientProtoNs = EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{	
	public class SpaceStationController : SpaceLODObjectController
    {
        /// <summary>
        /// Refers to the SpaceStationBody child created in InitSpaceObjectPrefab. It is the host
        /// object for the dispatch component.
        /// </summary>
        [AutoBind("./SpaceStationBody", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_spaceStationBody;

        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // Only adds an error log around the base Create and returns its result.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, camera))
            {
                Debug.LogError("SpaceStationController.Create failed!");
                return false;
            }
            return true;
        }

        protected override ControllerLODDispatchBase CreateLODDispatch()
        {
            // The string names the dispatch class by assembly and full name, so renaming that
            // class must also update this text.
            return PrefabControllerBase.AddControllerToGameObject(
                m_spaceStationBody,
                "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceStationControllerLODDispatch"),
                "SpaceStationControllerLODDispatch") as ControllerLODDispatchBase;
        }

        protected override void InitSpaceObjectPrefab()
        {
            GameObject prefab = AllocAsset<GameObject>(ClientSpaceObject.GetSpaceStationResPath());
            // Unlike a found prefab, a missing one leaves no body and logs nothing here.
            // m_spaceStationBody then has no child to refer to.
            if (prefab != null)
            {
                var go = GameObject.Instantiate<GameObject>(prefab);
                go.name = "SpaceStationBody";
                // The body is parented without keeping world values, then placed at the station's
                // origin with no rotation.
                go.transform.SetParent(this.gameObject.transform, false);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
            }
        }

        protected SpaceStationControllerLODDispatch LODDispatch
        {
            get
            {
                return m_LODDispatch as SpaceStationControllerLODDispatch;
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                // Cached after the first read. A null name is stored as an empty string so it is
                // not fetched again.
                if (m_displayNameForUI == null)
                {
                    m_displayNameForUI = ClientSpaceObject.GetName();
                    if (m_displayNameForUI == null)
                    {
                        m_displayNameForUI = string.Empty;
                    }
                }
                return m_displayNameForUI;
            }
        }

        public ClientSpaceStation ClientSpaceObject
        {
            get
            {
                // Null when the stored client object is not a ClientSpaceStation.
                return m_clientSpaceObject as ClientSpaceStation;
            }
        }
    }
}

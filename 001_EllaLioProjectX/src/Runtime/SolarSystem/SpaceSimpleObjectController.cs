/*
 * Sets up a simple space object with LOD. After the base Create succeeds, it loads the object's
 * art prefab as a child named SimpleObjectBodyRoot and adds the LOD dispatch component to that
 * child. The child name matches the AutoBind path on m_simpleObjectBodyRoot, which
 * CreateLODDispatch passes as the object that gets the dispatch. Typed properties cast the base
 * class's stored client object and dispatch to the simple-object types.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceSimpleObjectController : SpaceLODObjectController
    {
        /// <summary>
        /// The path names the child that InitSpaceObjectPrefab instantiates and renames.
        /// CreateLODDispatch uses this field as the host for the dispatch component.
        /// </summary>
        [AutoBind("./SimpleObjectBodyRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_simpleObjectBodyRoot;

        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // All setup happens in the base Create. This override only logs on failure and passes
            // the result through.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, camera))
            {
                Debug.LogError("SpaceSimpleObjectController.Create failed!");
                return false;
            }
            return true;
        }

        protected override ControllerLODDispatchBase CreateLODDispatch()
        {
            // The dispatch class is named by an assembly-qualified string, so the compiler does
            // not catch a rename. The as-cast gives null if the added component is not a
            // ControllerLODDispatchBase.
            return PrefabControllerBase.AddControllerToGameObject(
                m_simpleObjectBodyRoot,
                "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceSimpleObjectControllerLODDispatch"),
                "SpaceStationControllerLODDispatch") as ControllerLODDispatchBase;
        }

        protected override void InitSpaceObjectPrefab()
        {
            GameObject prefab = AllocAsset<GameObject>(ClientSpaceObject.GetSpaceSimpleObjectArtResource());
            if (prefab != null)
            {
                var go = GameObject.Instantiate<GameObject>(prefab);
                go.name = "SimpleObjectBodyRoot";
                // Passing false keeps the prefab's local values under the new parent. Position and
                // rotation are then reset so the body sits at the controller's origin, while the
                // prefab's scale is kept.
                go.transform.SetParent(this.gameObject.transform, false);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity; 
            }
            else
            {
                // A missing asset is only logged. No body child is created.
                Debug.LogError(string.Format("InitSpaceObjectPrefab: ArtPath: {0} not exist !", ClientSpaceObject.GetSpaceSimpleObjectArtResource()));
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                // The name is fetched once and cached. A null name becomes an empty string, so the
                // getter never returns null and never asks again.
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

        protected SpaceSimpleObjectControllerLODDispatch LODDispatch
        {
            get
            {
                return m_LODDispatch as SpaceSimpleObjectControllerLODDispatch;
            }
        }

        public ClientSpaceSimpleObject ClientSpaceObject
        {
            get
            {
                // Null when the stored client object is some other ClientSpaceObject type.
                return m_clientSpaceObject as ClientSpaceSimpleObject;
            }
        }
    }
}

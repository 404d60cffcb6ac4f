/*
 * Manages the celestial display layer of a solar system view: it builds star, planet, moon and
 * planet-like-building controllers under one shared list object, stores them by object id, and
 * lets callers find, iterate or remove them. It also places a lens flare on the line from the ship
 * toward the star, just inside the layer camera's far clip plane. Each update measures how large
 * the star appears on screen, and that value decides whether the flare is enabled and whether the
 * star model is shown. CreateLensFlareAndLight must succeed before the update moves any flare;
 * until then, the update only drives star visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine.SceneManagement;
using Dest.Math;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Prefab-bound controller whose three AutoBind fields are resolved from child paths of the
    /// prefab.
    /// </summary>
    public class SolarSystemCelestialLayerController : PrefabControllerBase
    {
        /// <summary>
        /// Parent of every created space object and of the lens flare; its layer is copied onto
        /// each new space object.
        /// </summary>
        [AutoBind("./SpaceObjectList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_spaceObjectList;

        [AutoBind("./CameraRoot", AutoBindAttribute.InitState.NotInit, false)]
        public SolarSystemCameraSyncController m_celestialCameraSyncCtrl;

        [AutoBind("./CameraRoot/LayerCamera", AutoBindAttribute.InitState.NotInit, false)]
        public UnityStandardAssets.ImageEffects.ColorCorrectionCurves m_infectImageEffect;

        /// <summary>
        /// Keyed by ObjId. If a create method gets an id that is already present, it logs an error
        /// and then overwrites the entry, so the earlier controller stays in the scene but can no
        /// longer be reached by id.
        /// </summary>
        protected Dictionary<uint, SpaceObjectControllerBase> m_spaceObjectCtrlDict = new Dictionary<uint, SpaceObjectControllerBase>();

        /// <summary>
        /// Both flare fields stay null until CreateLensFlareAndLight instantiates a non-null asset;
        /// m_lensFlare is the ProFlare found in that object's children.
        /// </summary>
        protected ProFlare m_lensFlare;
        protected GameObject m_lensFlareObj;

        /// <summary>
        /// 恒星屏幕占比低值
        /// </summary>
        public float StarScreenSizeLowValue = 0.05f;

        /// <summary>
        /// 恒星屏幕占比高值
        /// </summary>
        public float StarScreenSizeHigValue = 0.18f;

        /// <summary>
        /// 恒星屏幕占有阈值,达到此值，显示恒星模型，否则不显示
        /// </summary>
        public float StarScreenSizeThreshhold = 0.15f;

        /// <summary>
        /// Points at the most recently created star; each CreateStar call replaces it.
        /// </summary>
        private WeakReference m_star;
        #region SpaceObject
        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public SpaceObjectControllerBase GetSpaceObjectById(uint objId)
        {
            SpaceObjectControllerBase retCtrl = null;
            m_spaceObjectCtrlDict.TryGetValue(objId, out retCtrl);
            return retCtrl;
        }

        /// <summary>
        /// The controller is released before it leaves the dictionary and its GameObject is
        /// destroyed; an unknown id does nothing.
        /// </summary>
        public void RemoveSpaceObject(uint objId)
        {
            SpaceObjectControllerBase ctrl = null;
            if (m_spaceObjectCtrlDict.TryGetValue(objId, out ctrl))
            {
                ctrl.Release();
                m_spaceObjectCtrlDict.Remove(objId);

                UnityEngine.GameObject.Destroy(ctrl.gameObject);
            }
        }

        /// <summary>
        /// The action must not create or remove space objects, because changing a Dictionary while
        /// enumerating it throws InvalidOperationException.
        /// </summary>
        public void ForeachSpaceObject(Action<SpaceObjectControllerBase> action)
        {
            foreach (var pair in m_spaceObjectCtrlDict)
            {
                action(pair.Value);
            }
        }
        #endregion

        /// <summary>
        /// If the asset is null, nothing is created and both flare fields stay null. Parenting with
        /// worldPositionStays false keeps the prefab's local transform relative to the list object.
        /// </summary>
        public void CreateLensFlareAndLight(string resPath, IDynamicAssetProvider dynamicAssetProvider, Camera shipLayerCamera)
        {
            GameObject objRes = dynamicAssetProvider.AllocDynamicAsset<GameObject>(resPath);

            if (null != objRes)
            {
                m_lensFlareObj = GameObject.Instantiate(objRes);
                if (null != m_lensFlareObj)
                {
                    m_lensFlare = m_lensFlareObj.GetComponentInChildren<ProFlare>(true);
                    m_lensFlareObj.name = "LensFlare";
                    m_lensFlareObj.transform.SetParent(m_spaceObjectList.transform, false);

                    var batchflare = m_lensFlareObj.GetComponentInChildren<ProFlareBatch>();
                    if (null != batchflare)
                    {
                        // The batch is given the celestial layer camera as its game camera and the
                        // ship layer camera as its second camera.
                        batchflare.GameCamera = m_celestialCameraSyncCtrl.m_camera;
                        batchflare.SecondCamera = shipLayerCamera;
                    }
                }
            }
        }

        /// <summary>
        /// Clamps the star's screen portion to [0.05, 0.18] and maps it to progress = (portion -
        /// 0.05) / 0.13. For example, 0.10 gives about 0.385, so the flare is on; 0.25 clamps to
        /// 0.18, gives 1, and the flare is off. The flare hides only at or above the high value.
        /// </summary>
        public void UpdateLensFlareAndLight(Vector3 starLocation, Vector3 shipLocation)
        {
            float starScreenPortion = GetStarScreenPortion();

            if (null != m_lensFlareObj)
            {
                // If the star and ship share a location, the normalized direction is zero and the
                // flare sits at the ship location.
                Vector3 starToShipOffset = starLocation - shipLocation;
                Vector3 dirctionStarToShip = starToShipOffset.normalized;

                // Places the flare 1000 units short of the far clip plane; with a far plane of
                // 100000, that is 99000 units from the ship toward the star. The value is assigned
                // as a local position, so both locations are treated as coordinates in the list
                // object's space.
                var pos = ((shipLocation) + (dirctionStarToShip * (m_celestialCameraSyncCtrl.m_camera.farClipPlane - 1000.0f)));
                m_lensFlareObj.transform.localPosition = pos;

                if (starScreenPortion < StarScreenSizeLowValue)
                    starScreenPortion = StarScreenSizeLowValue;
                if (starScreenPortion > StarScreenSizeHigValue)
                    starScreenPortion = StarScreenSizeHigValue;

                float progress = (starScreenPortion - StarScreenSizeLowValue) / (StarScreenSizeHigValue - StarScreenSizeLowValue);


                // Uses a tolerance test rather than ==; progress reaches 1 only when the portion
                // was clamped to the high value.
                if (System.Math.Abs(progress - 1.0f) <= 0.000001)
                {
                    m_lensFlare.enabled = false;
                }
                else
                {
                    m_lensFlare.enabled = true;
                }

                // LookAt expects a world point, so the ship location is first converted from the
                // parent's local space.
                m_lensFlareObj.transform.LookAt(m_lensFlareObj.transform.parent.TransformPoint(shipLocation));
            }

            // The clamped value is passed on only when a flare exists; otherwise the raw value is
            // used. With the default limits, clamping never moves a value across the 0.15
            // threshold.
            UpdateStar(starScreenPortion);
        }

        /// <summary>
        /// Has no null check, so CreateLensFlareAndLight must have succeeded first.
        /// </summary>
        public void EnableLensFlare(bool isEnable)
        {
            this.m_lensFlareObj.SetActive(isEnable);
        }

        /// <summary>
        /// Searches for the Light only under the ProFlare component's object; passing true turns
        /// that light off.
        /// </summary>
        public void DisableSceneLight(bool disableLight)
        {
            if (null != m_lensFlare)
            {
                Light SceneLight = m_lensFlare.GetComponentInChildren<Light>();

                if (null != SceneLight)
                {
                    SceneLight.enabled = !disableLight;
                }
            }
        }

        /// <summary>
        /// Shows the star only when its size is at or above StarScreenSizeThreshhold, for example
        /// hidden at 0.12 and shown at 0.16. Under Unity's equality, a destroyed star compares
        /// equal to null and is skipped.
        /// </summary>
        protected void UpdateStar(float starScreenSize)
        {
            if (m_star == null)
                return;
            object starObj = m_star.Target;
            if (starObj != null)
            {
                var starCtrl = starObj as StarController;
                if (null != starCtrl)
                {
                    UnityUtil.SetGameObjectActive(starCtrl.gameObject, starScreenSize >= StarScreenSizeThreshhold);
                }
            }
        }

        /// <summary>
        /// If Create fails, the error is only logged; the controller is still positioned,
        /// registered and returned.
        /// </summary>
        public StarController CreateStar(ClientStar clientObj, Vector3 location, Vector3 scale, IDynamicAssetProvider dynamicAssetProvider)
        {
            GameObject spaceObjGo = new GameObject("Star");
            spaceObjGo.transform.SetParent(m_spaceObjectList.transform, false);
            spaceObjGo.layer = m_spaceObjectList.layer;
            StarController ctrl = spaceObjGo.AddComponent<StarController>();

            if (!ctrl.Create(clientObj, dynamicAssetProvider, true, null))
            {
                Debug.LogError("SolarSystemShipLayerController.CreateStar failed, can not involve ctrl.Create successfully.");
            }

            ctrl.SetLocation(location);
            ctrl.SetScale(scale);
            if (m_spaceObjectCtrlDict.ContainsKey(clientObj.ObjId))
            {
                Debug.LogError("SolarSystemShipLayerController.CreateStar Aleardy exsit ObjId=" + clientObj.ObjId);
            }
            m_spaceObjectCtrlDict[clientObj.ObjId] = ctrl;

            // Makes this star the one measured by GetStarScreenPortion and toggled by UpdateStar.
            m_star = new WeakReference(ctrl);
            return ctrl;
        }

        public PlanetController CreatePlanet(ClientPlanet clientObj, Vector3 location, Vector3 scale, IDynamicAssetProvider dynamicAssetProvider)
        {
            GameObject spaceObjGo = new GameObject("Planet");
            spaceObjGo.transform.SetParent(m_spaceObjectList.transform, false);
            spaceObjGo.layer = m_spaceObjectList.layer;
            PlanetController ctrl = spaceObjGo.AddComponent<PlanetController>();

            // As with the star, a failed Create is logged and the planet is still registered.
            if (!ctrl.Create(clientObj, dynamicAssetProvider, true, null))
            {
                Debug.LogError("SolarSystemShipLayerController.CreatePlanet failed, can not involve ctrl.Create successfully.");
            }

            ctrl.SetLocation(location);
            ctrl.SetScale(scale);
            if (m_spaceObjectCtrlDict.ContainsKey(clientObj.ObjId))
            {
                Debug.LogError("SolarSystemShipLayerController.CreatePlanet Aleardy exsit ObjId=" + clientObj.ObjId);
            }
            m_spaceObjectCtrlDict[clientObj.ObjId] = ctrl;
            return ctrl;
        }

        public PlanetLikeBuildingController CreatePlanetLikeBuilding(ClientPlanetLikeBuilding clientObj, Vector3 location, Vector3 scale, IDynamicAssetProvider dynamicAssetProvider)
        {
            GameObject spaceObjGo = new GameObject("PlanetLikeBuilding");
            spaceObjGo.transform.SetParent(m_spaceObjectList.transform, false);
            spaceObjGo.layer = m_spaceObjectList.layer;
            PlanetLikeBuildingController ctrl = spaceObjGo.AddComponent<PlanetLikeBuildingController>();

            // A failed Create is logged and construction continues.
            if (!ctrl.Create(clientObj, dynamicAssetProvider, true, null))
            {
                Debug.LogError("SolarSystemShipLayerController.CreatePlanetLikeBuilding failed, can not involve ctrl.Create successfully.");
            }

            ctrl.SetLocation(location);
            // The building's rotation is stored as a double-precision Vector3D and narrowed to
            // float here.
            Vector3D vr3 = clientObj.Rotation;
            ctrl.SetRotation(new Vector3((float)vr3.x, (float)vr3.y, (float)vr3.z));

            ctrl.SetScale(scale);
            if (m_spaceObjectCtrlDict.ContainsKey(clientObj.ObjId))
            {
                Debug.LogError("SolarSystemShipLayerController.CreatePlanetLikeBuilding Aleardy exsit ObjId=" + clientObj.ObjId);
            }
            m_spaceObjectCtrlDict[clientObj.ObjId] = ctrl;
            return ctrl;
        }

        public MoonController CreateMoon(ClientMoon clientObj, Vector3 location, Vector3 scale, IDynamicAssetProvider dynamicAssetProvider)
        {
            GameObject spaceObjGo = new GameObject("Moon");
            spaceObjGo.transform.SetParent(m_spaceObjectList.transform, false);
            spaceObjGo.layer = m_spaceObjectList.layer;
            MoonController ctrl = spaceObjGo.AddComponent<MoonController>();

            // A failed Create is logged and the moon is still registered.
            if (!ctrl.Create(clientObj, dynamicAssetProvider, true, null))
            {
                Debug.LogError("SolarSystemShipLayerController.CreateMoon failed, can not involve ctrl.Create successfully.");
            }

            ctrl.SetLocation(location);
            ctrl.SetScale(scale);
            if (m_spaceObjectCtrlDict.ContainsKey(clientObj.ObjId))
            {
                Debug.LogError("SolarSystemShipLayerController.CreateMoon Aleardy exsit ObjId=" + clientObj.ObjId);
            }
            m_spaceObjectCtrlDict[clientObj.ObjId] = ctrl;

            return ctrl;
        }


        /// <summary>
        /// Swaps the material only when both the asset and a Skybox on the layer camera exist;
        /// otherwise it does nothing.
        /// </summary>
        public void SetSkyBoxMaterial(string resPath, IDynamicAssetProvider dynamicAssetProvider)
        {
            UnityEngine.Material skyBoxMaterial = dynamicAssetProvider.AllocDynamicAsset<UnityEngine.Material>(resPath);

            if (null != skyBoxMaterial)
            {
                UnityEngine.Skybox skyBox = m_celestialCameraSyncCtrl.m_camera.gameObject.GetComponent<UnityEngine.Skybox>();
                if (null != skyBox)
                {
                    skyBox.material = skyBoxMaterial;
                }
            }
        }

        /// <summary>
        /// Returns viewport coordinates: x and y span 0 to 1 across the camera view, and z is the
        /// distance from the camera in world units.
        /// </summary>
        public Vector3 GetSpaceObjectScreenPosition(GameObject go)
        {
            return m_celestialCameraSyncCtrl.m_camera.WorldToViewportPoint(
                go.transform.position);
        }

        public Vector3 GetSpaceObjectScreenPosition(Vector3 position)
        {
            return m_celestialCameraSyncCtrl.m_camera.WorldToViewportPoint(
                position);
        }

        public void EnableCelestialLayerCamera(bool enable)
        {
            m_celestialCameraSyncCtrl.m_camera.enabled = enable;
        }

        /// <summary>
        /// Toggles the whole layer, including the camera root, while SetCelestialVisible affects
        /// only the object list and the flare parented under it.
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        public void SetCelestialVisible(bool visible)
        {
            if (null != m_spaceObjectList)
            {
                m_spaceObjectList.SetActive(visible);
            }

        }

        public void SetPlanetLikeBuildingVisible(bool visible)
        {
            // Looks for children of the list object by the name "PlanetLikeBuilding", which
            // CreatePlanetLikeBuilding gives each building it creates.
            var childs = SpaceObjectUtil.GetNameMatchedChildsFromParent(m_spaceObjectList.transform,
                "PlanetLikeBuilding");
            foreach (var chl in childs)
            {
                chl.gameObject.SetActive(visible);
            }


        }

        public Camera GetCelestialLayerCamera()
        {
            return m_celestialCameraSyncCtrl.m_camera;
        }

        public void EnableInfectImageEffect(bool enable)
        {
            m_infectImageEffect.enabled = enable;
        }

        /// <summary>
        /// Returns 0 when no star was created, the star is gone, or it has no MeshRenderer. Only
        /// the first renderer's world bounds diagonal is used as the star's size.
        /// </summary>
        protected float GetStarScreenPortion()
        {
            if (m_star == null)
                return 0.0f;
            object starObj = m_star.Target;
            GameObject starGo = null;
            if (starObj != null)
            {
                var starCtrl = starObj as StarController;
                if (null != starCtrl)
                {
                    starGo = starCtrl.gameObject;
                }

            }
            if (null == starGo)
                return 0.0f;

            MeshRenderer[] renderers = starGo.GetComponentsInChildren<MeshRenderer>(true);

            if (renderers.Length == 0)
                return 0.0f;
            var bounds = renderers[0].bounds;
            var boundSize = bounds.size;
            float starSizePortion = boundSize.magnitude;


            var camera = m_celestialCameraSyncCtrl.m_camera;
            // These two screen points are 100 pixels apart on the bottom edge at depth 1, so size
            // is pixels per world unit at unit distance.
            Vector3 leftPoint = camera.ScreenToWorldPoint(new Vector3((Screen.width - 100f) / 2f, 0, 1.0f));
            Vector3 rightPoint = camera.ScreenToWorldPoint(new Vector3((Screen.width + 100f) / 2f, 0, 1.0f));
            float size = 1.0f / (Vector3.Distance(leftPoint, rightPoint) / 100);
            float starView = Vector3.Distance(camera.transform.position, starGo.transform.position);
            float starSize1 = starSizePortion * size;
            // Dividing by distance applies perspective, and dividing by screen width gives a
            // fraction of the screen. For example, a diagonal of 2000 at 1000 pixels per unit and
            // a distance of 10000 gives 200 pixels, which is about 0.104 on a 1920-pixel screen.
            var starPortion = starSize1 / starView / Screen.width;

            return starPortion;
        }
    }
}

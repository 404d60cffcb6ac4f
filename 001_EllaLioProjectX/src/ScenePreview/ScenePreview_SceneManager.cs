/*
 * Keeps two Unity views of one real-space layout in step: a ship layer where one unit spans 100 m
 * and a celestial layer where one unit spans 1,000,000 m. Both views are measured from the origin
 * of the grid cell that holds the reference ship. The button handlers drive every flow. Generation
 * collects the descriptor components under this object, rebuilds one celestial-layer proxy per
 * scene and places everything from the stored real locations. The two recalculation handlers first
 * read one layer's edited transforms back into real locations, then choose the grid again and
 * re-place both layers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ScenePreview
{
    /// <summary>
    /// 场景坐标转换管理器
    /// </summary>
    public class ScenePreview_SceneManager : MonoBehaviour
    {
        /// <summary>
        /// 当前飞船位置，（真实坐标，单位米）
        /// </summary>
        protected Vector3D m_shipCameraLocation;

        /// <summary>
        /// 当前在那个宇宙网格（真实坐标，单位米） 
        /// </summary>
        protected SpaceGrideIndex m_currCenterGridIndex;

        /// <summary>
        /// 当前在那个宇宙网格（真实坐标，单位米） 
        /// </summary>
        public Vector3D m_currCenterGridLocation;

        /// <summary>
        /// 所有待编辑的天体列表
        /// </summary>
        public List<ScenePreview_CelestialInfoDesc> m_celestialList = new List<ScenePreview_CelestialInfoDesc>();

        /// <summary>
        /// 所有根据天体列表自动生成的场景
        /// </summary>
        public List<ScenePreview_CelestialAutoGenSceneDesc> m_autoGenCelestialSceneList = new List<ScenePreview_CelestialAutoGenSceneDesc>();

        /// <summary>
        /// 所有待编辑的待编辑的场景列表
        /// </summary>
        public List<ScenePreview_SceneInfoDesc> m_sceneList = new List<ScenePreview_SceneInfoDesc>();

        /// <summary>
        /// 飞船层摄像机
        /// </summary>
        [Header("飞船层摄像机")]
        public Camera m_shipCamera;

        /// <summary>
        /// 天体层摄像机
        /// </summary>
        [Header("天体层摄像机")]
        public Camera m_celestialCamera;

        /// <summary>
        /// 参考飞船
        /// </summary>
        [Header("参考飞船")]
        public ScenePreview_SceneInfoDesc m_basePoint;

        /// <summary>
        /// 天体层的自动创建场景的parent列表
        /// </summary>
        [Header("天体层自动创建sceneRoot")]
        public Transform m_celestialLayerAutoCreateSceneList;

        /// <summary>
        /// button 点击响应，生成星系
        /// </summary>
        public void OnGenSolarSystemButtonClick()
        {
            if(m_basePoint == null)
            {
                Debug.LogError("请设置参考飞船");
                return;
            }
            //切换当前位置
            // 准备阶段
            CalcGrid(m_basePoint.Location);
            //1.收集天体信息，在天体层显示
            CollectCelestialList();
            CalcCelestialLocation();
            //2.收集场景信息，在飞船层显示
            CollectSceneList();
            CalcSceneLocation();
            //3. 根据天体层信息转换，自动生成场景
            CalcAutoGenCelestialLocation();
            //4. 调整方向光方向
            CalcLightDirection();
            //5. 设置飞船层位置
            m_shipCameraLocation = m_basePoint.Location;
            // The ship camera starts at the reference ship's offset within its cell.
            m_shipCamera.transform.position = ScenePreview_Util.Transform2ShipLayerLocation(m_shipCameraLocation, m_currCenterGridLocation);
        }

        /// <summary>
        /// 点响应，同步相机
        /// </summary>
        public void OnSyncCameraButtonClick()
        {
            //1.同步scene相机
            SyncSceneCameraToShipCamera();
            //2.设置飞船层位置
            m_shipCameraLocation = ScenePreview_Util.TransformShipLayerLocation2SolarSystemLocation(m_shipCamera.transform.position, m_currCenterGridLocation);
            //3.同步天体层相机
            SyncShipCameraToCelestialCamera();
        }

        /// <summary>
        /// 点响应，根据天体层计算坐标
        /// </summary>
        public void OnCalcLocationFromCelesialLayerButtonClick()
        {
            //1.归算地心位置
            CalcCelestialGDBLocation();
            // Both read-backs convert with the grid origin the objects were laid out with.
            // CalcGrid runs only after them, because converting with a new origin would shift
            // every object.
            CalcAutoGenCelestialGDBLocation();
            //2. 同步自动生成的星座层的位置信息
            foreach (var autoGenCelestialScene in m_autoGenCelestialSceneList)
            {
                // Runs after the proxies' Location and RotateY were read back and before
                // CalcSceneLocation re-places the ship-layer scenes.
                autoGenCelestialScene.SyncLocationToShipLayer();
            }
            //3. 转换位置
            CalcGrid(m_basePoint.Location);
            // CalcGrid reads m_basePoint.Location again, so if that location has changed, every
            // object below is placed relative to a new cell origin.
            CalcCelestialLocation();
            CalcAutoGenCelestialLocation();
            CalcSceneLocation();
            // Uses the stored m_shipCameraLocation, not the camera's current transform.
            m_shipCamera.transform.position = ScenePreview_Util.Transform2ShipLayerLocation(m_shipCameraLocation, m_currCenterGridLocation);
            //4. 调整方向光方向
            CalcLightDirection();
        }

        /// <summary>
        /// 点响应，根据飞船层计算坐标
        /// </summary>
        public void OnCalcLocationFromShipLayerButtonClick()
        {
            //1. 归算地心位置
            CalcSceneGBDLocation();
            //2. 转换位置
            CalcGrid(m_basePoint.Location);
            //3. 同步自动生成的星座层的位置信息
            foreach (var autoGenCelestialScene in m_autoGenCelestialSceneList)
            {
                // Runs after the ship-layer scenes were read back with the old origin and after
                // the new grid was chosen, and before the proxies are placed in the celestial
                // layer.
                autoGenCelestialScene.SyncLocationFromShipLayer();
            }
            CalcCelestialLocation();
            CalcAutoGenCelestialLocation();
            CalcSceneLocation();
            m_shipCamera.transform.position = ScenePreview_Util.Transform2ShipLayerLocation(m_shipCameraLocation, m_currCenterGridLocation);
            //4. 调整方向光方向
            CalcLightDirection();
        }

        /// <summary>
        /// 根据当前坐标，计算在哪个网格
        /// </summary>
        protected void CalcGrid(Vector3D location)
        {
            m_currCenterGridIndex = CommonDefine_SolarSystemUtil.GetGridIndexForPoint(ScenePreview_Util.m_spaceGideSize, location);
            // For a 1,000,000 m cell and index (3, -2, 0), the origin is (3,000,000, -2,000,000,
            // 0) m.
            m_currCenterGridLocation.x = m_currCenterGridIndex.X * ScenePreview_Util.m_spaceGideSize;
            m_currCenterGridLocation.y = m_currCenterGridIndex.Y * ScenePreview_Util.m_spaceGideSize;
            m_currCenterGridLocation.z = m_currCenterGridIndex.Z * ScenePreview_Util.m_spaceGideSize;
        }

        /// <summary>
        /// 收集天体列表
        /// </summary>
        protected void CollectCelestialList()
        {
            m_celestialList.Clear();
            // Passing true includes inactive children. The list is rebuilt from scratch, so
            // removed objects drop out.
            m_celestialList.AddRange(GetComponentsInChildren<ScenePreview_CelestialInfoDesc>(true));
        }
        /// <summary>
        /// 收集场景列表
        /// </summary>
        protected void CollectSceneList()
        {
            //1. 收集场景
            m_sceneList.Clear();
            // Passing true includes inactive scenes as well.
            m_sceneList.AddRange(GetComponentsInChildren<ScenePreview_SceneInfoDesc>(true));
            //2. 自动创建的天体列表的场景也要收集
            m_autoGenCelestialSceneList.ForEach(ctrl => { GameObject.Destroy(ctrl.gameObject); });
            m_autoGenCelestialSceneList.Clear();
            foreach (var scene in m_sceneList)
            {
                GameObject gameObj = new GameObject();
                gameObj.name = scene.name;
                // With worldPositionStays false, the new object keeps an identity local transform
                // under the root. Its real placement comes later from
                // CalcAutoGenCelestialLocation.
                gameObj.transform.SetParent(m_celestialLayerAutoCreateSceneList,false);
                var autoScene = gameObj.AddComponent<ScenePreview_CelestialAutoGenSceneDesc>();
                //设置信息
                autoScene.SetShipLayerSceneInfo(scene);
                m_autoGenCelestialSceneList.Add(autoScene);
            }
        }

        /// <summary>
        /// 根据地心坐标，计算天体在天体层的位置
        /// </summary>
        protected void CalcCelestialLocation()
        {
            foreach (var celestialInfo in m_celestialList)
            {
                // With grid origin (1,000,000, 0, 0) m and a body at (3,500,000, 0, 0) m, the
                // offset is 2,500,000 m, which becomes 2.5 units.
                var unityLocation = ScenePreview_Util.Transform2CelestialLayerLocation(celestialInfo.Location, m_currCenterGridLocation);
                celestialInfo.transform.position = unityLocation;
                // Only yaw is applied, replacing any pitch or roll on the transform. The read-back
                // keeps only the Y angle as well.
                celestialInfo.transform.rotation = Quaternion.Euler(new Vector3(0, celestialInfo.RotateY, 0));
                //非建筑类的设置同比例缩放
                if (!celestialInfo.IsBuilding)
                {
                    // Scale is Radius / 10,000,000 on each axis, so a radius of 6,400,000 gives
                    // 0.64. Building and non-building bodies get the same scale here.
                    var scale = ScenePreview_Util.GetCelestialScaleVecByRadiusValue(celestialInfo.Radius);
                    celestialInfo.transform.localScale = scale;
                }
                else
                {
                    var scale = ScenePreview_Util.GetCelestialScaleVecByRadiusValue(celestialInfo.Radius);
                    celestialInfo.transform.localScale = scale;
                }
            }
        }
        /// <summary>
        /// 根据地心坐标，自动生成场景在天体层的位置
        /// </summary>
        protected void CalcAutoGenCelestialLocation()
        {
            foreach (var autoGenCelestialSceneInfo in m_autoGenCelestialSceneList)
            {
                // Proxies use the same metre-to-unit conversion and yaw-only rotation as celestial
                // bodies.
                var unityLocation = ScenePreview_Util.Transform2CelestialLayerLocation(autoGenCelestialSceneInfo.Location, m_currCenterGridLocation);
                autoGenCelestialSceneInfo.transform.position = unityLocation;
                autoGenCelestialSceneInfo.transform.rotation = Quaternion.Euler(new Vector3(0, autoGenCelestialSceneInfo.RotateY, 0));
            }
        }
        /// <summary>
        /// 根据天体层坐标，收集地心坐标
        /// </summary>
        protected void CalcCelestialGDBLocation()
        {
            foreach (var celestialInfo in m_celestialList)
            {
                // This is the inverse of the placement conversion: 2.5 units with origin
                // (1,000,000, 0, 0) gives back (3,500,000, 0, 0) m. Precision is limited by the
                // float transform.
                var sceneLocation = ScenePreview_Util.TransformCelestialLayerLocation2SolarSystemLocation(celestialInfo.transform.position, m_currCenterGridLocation);
                celestialInfo.Location = sceneLocation;
                //设置旋转角
                celestialInfo.RotateY = celestialInfo.transform.rotation.eulerAngles.y;
            }
        }
        /// <summary>
        /// 根据天体层坐标，收集地心坐标
        /// </summary>
        protected void CalcAutoGenCelestialGDBLocation()
        {
            foreach (var celestialInfo in m_autoGenCelestialSceneList)
            {
                var sceneLocation = ScenePreview_Util.TransformCelestialLayerLocation2SolarSystemLocation(celestialInfo.transform.position, m_currCenterGridLocation);
                celestialInfo.Location = sceneLocation;
                //设置旋转角
                celestialInfo.RotateY = celestialInfo.transform.rotation.eulerAngles.y;
            }
        }

        /// <summary>
        /// 根据地心坐标，计算场景在飞船层的位置
        /// </summary>
        protected void CalcSceneLocation()
        {
            foreach (var sceneInfo in m_sceneList)
            {
                // A 50,000 m offset from the cell origin becomes 500 units.
                var unityLocation = ScenePreview_Util.Transform2ShipLayerLocation(sceneInfo.Location, m_currCenterGridLocation);
                sceneInfo.transform.position = unityLocation;
                sceneInfo.transform.rotation = Quaternion.Euler(new Vector3(0, sceneInfo.RotateY, 0));
            }
        }
        /// <summary>
        /// 根据飞船层坐标，收集地心坐标
        /// </summary>
        protected void CalcSceneGBDLocation()
        {
            foreach (var sceneInfo in m_sceneList)
            {
                // 500 units along an axis become a 50,000 m offset, which is added back to the
                // cell origin.
                var sceneLocation = ScenePreview_Util.TransformShipLayerLocation2SolarSystemLocation(sceneInfo.transform.position, m_currCenterGridLocation);
                sceneInfo.Location = sceneLocation;
                //设置旋转角
                sceneInfo.RotateY = sceneInfo.transform.rotation.eulerAngles.y;
            }
        }

        /// <summary>
        /// 根据地心坐标，计算船的摄像机坐标
        /// </summary>
        protected void CalcShipLayerCameraLocation(Vector3D location)
        {
            // This is the same conversion as the generate handler's final step, but for any real
            // location.
            var unityLocation = ScenePreview_Util.Transform2ShipLayerLocation(location, m_currCenterGridLocation);
            m_shipCamera.transform.position = unityLocation;
        }
        /// <summary>
        /// 将飞船摄像机的地心坐标
        /// </summary>
        protected void SyncSceneCameraToShipCamera()
        {
            //请事先调整好飞船摄像机的位置
        }

        /// <summary>
        /// 将飞船摄像机的地心坐标同步到天体摄像机的地心坐标
        /// </summary>
        protected void SyncShipCameraToCelestialCamera()
        {
            //根据飞船摄像机的天体层地心坐标计算位置
            var location = ScenePreview_Util.TransformShipLayerLocation2SolarSystemLocation(m_shipCamera.transform.position, m_currCenterGridLocation);
            // The round trip goes from ship layer to real space to celestial layer with the same
            // origin, so the celestial position is the ship position × 100 / 1,000,000. For
            // example, (500, 0, 0) becomes (0.05, 0, 0).
            var unityLocation = ScenePreview_Util.Transform2CelestialLayerLocation(location, m_currCenterGridLocation);
            m_celestialCamera.transform.position = unityLocation;
            // Copying the rotation makes both cameras face the same way.
            m_celestialCamera.transform.rotation = m_shipCamera.transform.rotation;
        }

        /// <summary>
        /// 当前位置是否在网格内
        /// </summary>
        /// <param name="gridIndex"></param>
        /// <param name="gridSize"></param>
        /// <param name="bufferSize"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        protected bool IsInGride(SpaceGrideIndex gridIndex, float gridSize, float bufferSize, Vector3D point)
        {
            var gridCenter = CommonDefine_SolarSystemUtil.GetGridCenterPosByIndex(gridSize, gridIndex);
            // Half the cell edge plus the buffer. With gridSize 1,000,000 and bufferSize 100,000,
            // r is 600,000, so a point passes if it lies within 600,000 m of the centre on every
            // axis, bounds included.
            float r = gridSize / 2.0f + bufferSize;
            //在大点的网格内
            if (Math.Abs(point.x - gridCenter.x) <= r && Math.Abs(point.y - gridCenter.y) <= r && Math.Abs(point.z - gridCenter.z) <= r)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据天体和参考点的位置，设置月光方向光的方向
        /// </summary>
        protected void CalcLightDirection()
        {
            // Finds the first Light on this object or its active children; Unity returns null if
            // there is none.
            var mLight = GetComponentInChildren<Light>();
            // The direction runs from the real-space origin to the reference ship, and the light's
            // forward axis is turned to point that way.
            var dircetion = m_basePoint.Location.normalized;//太阳->星球方向，从参考点处的视角看
            mLight.transform.forward = new Vector3((float)dircetion.x, (float)dircetion.y, (float)dircetion.z);
        }
    }
}

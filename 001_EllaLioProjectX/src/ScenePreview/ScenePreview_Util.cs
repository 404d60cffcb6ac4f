/*
 * Converts between real-space positions in metres, held as double-precision Vector3D, and the
 * float Unity positions of the ship and celestial layers. It also gives the scale for celestial
 * models. Each forward conversion subtracts the grid-cell origin in double precision and divides
 * by a per-layer metres-per-unit factor before casting to float. Each inverse multiplies by the
 * same factor and adds the origin back, so a forward then inverse call returns the input apart
 * from float rounding.
 */
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.ScenePreview
{
    /// <summary>
    /// Every member shown is static or constant, so callers use it without an instance.
    /// </summary>
    public class ScenePreview_Util
    {
        /// <summary>
        /// Radius in metres at which a celestial model gets scale 1.
        /// </summary>
        protected const float m_celestialResStantardRadius = 1e7f;

        /// <summary>
        /// Grid cell edge in metres. The celestial-layer conversions also use it as the
        /// metres-per-unit divisor.
        /// </summary>
        public const double m_spaceGideSize = 1000000;//每个网格的边长，表示在某个飞船所在的物理层，至少在这个范围内准确，但是误差肯定不会超过这里的范围

        /// <summary>
        /// Ship-layer conversions divide metre offsets by this value, so one unit spans 100 m.
        /// </summary>
        public const float m_meterPerUnityUnitInShipLayer = 100;//飞船层的1米对应的unity的unit长度

        public const float m_meterPerUnityUnitInCelestialLayer = 1000000;//天体层的100万米对应的unity的unit长度

        /// <summary>
        /// 转到飞船层坐标
        /// </summary>
        /// <param name="vector3D"></param>
        /// <param name="currCenterGridLocation"></param>
        /// <returns></returns>
        public static Vector3 Transform2ShipLayerLocation(Vector3D vector3D, Vector3D currCenterGridLocation)
        {
            // Subtracting in double before the float cast keeps the result a small offset within
            // the cell.
            var sceneLocation = (vector3D - currCenterGridLocation);
            //设置位置,scene的1个unity的unit 对应 100米
            Vector3D sceneUnityLocation = sceneLocation.Length() / (ScenePreview_Util.m_meterPerUnityUnitInShipLayer) * sceneLocation.normalized;
            return new Vector3((float)sceneUnityLocation.x, (float)sceneUnityLocation.y, (float)sceneUnityLocation.z);
        }
        /// <summary>
        /// 转到飞船层地心坐标
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static Vector3D TransformShipLayerLocation2SolarSystemLocation(Vector3 pos, Vector3D currCenterGridLocation)
        {
            //转换为类内坐标
            Vector3D location = new Vector3D(pos.x, pos.y, pos.z);
            // Widens the float position to double, scales by 100 m per unit and adds the origin
            // back.
            Vector3D outerLocation = location.normalized * ScenePreview_Util.m_meterPerUnityUnitInShipLayer * location.Length();
            return outerLocation + currCenterGridLocation;
        }

        /// <summary>
        /// 转到天体层坐标
        /// </summary>
        /// <param name="vector3D"></param>
        /// <param name="currCenterGridLocation"></param>
        /// <returns></returns>
        public static Vector3 Transform2CelestialLayerLocation(Vector3D vector3D, Vector3D currCenterGridLocation)
        {
            var sceneLocation = (vector3D - currCenterGridLocation);
            //设置位置,所有层的1个unity的unit对应 100万米
            Vector3D sceneUnityLocation = sceneLocation.Length() / ScenePreview_Util.m_spaceGideSize * sceneLocation.normalized;
            return new Vector3((float)sceneUnityLocation.x, (float)sceneUnityLocation.y, (float)sceneUnityLocation.z);
        }

        /// <summary>
        /// 转到天体层地心坐标
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="currCenterGridLocation"></param>
        /// <returns></returns>
        public static Vector3D TransformCelestialLayerLocation2SolarSystemLocation(Vector3 pos, Vector3D currCenterGridLocation)
        {
            //转换为类内坐标
            Vector3D location = new Vector3D(pos.x, pos.y, pos.z);
            // Multiplies by 1,000,000 m per unit, so float rounding in the position grows to
            // metres at this scale.
            Vector3D outerLocation = location.normalized * ScenePreview_Util.m_spaceGideSize * location.Length();
            return outerLocation + currCenterGridLocation;
        }

        /// <summary>
        /// 根据半径生成缩放矢量
        /// </summary>
        /// <param name="celestialRadius"></param>
        /// <returns></returns>
        public static Vector3 GetCelestialScaleVecByRadiusValue(float celestialRadius)
        {
            // A radius of 6,400,000 m gives 0.64 on each axis.
            float scaleValue = celestialRadius / m_celestialResStantardRadius;
            return new Vector3(scaleValue, scaleValue, scaleValue);
        }
        /// <summary>
        /// 行星类建筑的缩放比，缩放比只与网格有关
        /// </summary>
        /// <param name="celestialRadius"></param>
        /// <returns></returns>
        public static Vector3 GetCelestialPlanetLikeBuildingScaleVecByRadiusValue(float celestialRadius)
        {
            // Ignores the radius and always returns unit scale.
            return new Vector3(1, 1, 1);
        }
    }
}

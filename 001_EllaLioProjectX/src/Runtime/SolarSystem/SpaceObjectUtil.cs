/*
 * Static helpers for space objects in the solar-system scene. They pick random impact points for
 * bullets that hit or miss a ship, give renderers a sorting order derived from their material
 * name, and find children by name. They also lay evenly spaced points into a LineRenderer, supply
 * fallback ship prefab paths, pass CRI cue playback to a SpaceShipController, and set a layer on a
 * whole hierarchy. Both hit-point methods build on GetRandomPointFromVerticalCircleOnSphere. The
 * error-prefab getters read the same path fields that CollectShipDefaultErrorAssetPath lists, so
 * changing a field changes all three.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Profiling;
using Dest.Math;
using System;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceObjectUtil
    {
        /// <summary>
        /// These paths are static but not readonly, so assigning them at runtime changes what the
        /// collector and both getters use.
        /// </summary>
        public static string ShipDefaultErrorAssetPath = "Assets/GameProject/RuntimeAssets/Ships/EmptyNPC_ABS/EmptyNPC_Pfb.prefab";
        public static string ShipLODDefaultErrorAssetPath = "Assets/GameProject/RuntimeAssets/Ships/EmptyNPC_ABS/EmptyNPCLOD0_Pfb.prefab";

        public const int MAXLODLEVEL = 3;

        /// <summary>
        /// The circle radius is a fraction of the ship radius: hits use 0 to 0.8 and misses use 0.8
        /// to 1.0, so the two ranges meet at 0.8.
        /// </summary>
        public const float MinBulletHitMissCircleRadiusMulti = 0.8f;
        public const float MaxBulletHitMissCircleRadiusMulti = 1.0f;
        /// <summary>
        /// A miss carries on 10 to 20 ship radii past its circle point, away from the bullet.
        /// </summary>
        public const float MinBulletHitMissFlyDistanceMulti = 10.0f;
        public const float MaxBulletHitMissFlyDistanceMulti = 20.0f;

        /// <summary>
        /// These are negative, so a hit point is pulled back toward the bullet by 0.5 to 1 ship
        /// radius from its circle point.
        /// </summary>
        public const float MinBulletHitFlyDistanceMulti = -1.0f;
        public const float MaxBulletHitFlyDistanceMulti = -0.5f;

        public const string ShipLoopEffectParam_IsActive = "isActive";
        public const string ShipChangingLoopEffectParam_PassiveState = "PassiveState";
        public const float ShipLoopEffectEndLifeTime = 2.0f;
        public const float ShipChangingLoopEffectEndLifeTime = 5.0f;

        public const float SpaceGlobalEffectDefaultLiftTime = 10.0f;

        /// <summary>
        /// Picks a point on a circle around the ship centre, perpendicular to the bullet's
        /// approach, then steps back toward the bullet along the line from bullet to that point.
        /// The result is returned in the ship's local space. Example: shipRadius 10 gives a circle
        /// radius of 0 to 8 and a step of -10 to -5, so the point lies 5 to 10 units short of the
        /// circle, on the bullet's side.
        /// </summary>
        static public Vector3 GetLocalHitPointWhenBulletHit(Vector3 worldBulletLocation, Transform shipTransform, float shipRadius)
        {
            Vector3 bulletToShipDir = (shipTransform.position - worldBulletLocation).normalized;
            float hitMissCircleRadius = UnityEngine.Random.Range(0.0f, shipRadius * MinBulletHitMissCircleRadiusMulti);
            Vector3 randomPosOnHitMissCircle = GetRandomPointFromVerticalCircleOnSphere(bulletToShipDir, shipTransform.position, hitMissCircleRadius);

            Vector3 randomPointFlyDirection = randomPosOnHitMissCircle - worldBulletLocation;
            Vector3 worldHitPoint = randomPosOnHitMissCircle + randomPointFlyDirection.normalized *
                UnityEngine.Random.Range(shipRadius * MinBulletHitFlyDistanceMulti, shipRadius * MaxBulletHitFlyDistanceMulti);

            return shipTransform.InverseTransformPoint(worldHitPoint);
        }

        /// <summary>
        /// Uses the same construction with a wider circle and a forward step of 10 to 20 radii, so
        /// the point lands well past the ship. The result is the world-space offset from the ship's
        /// position, with the ship's rotation and scale not applied.
        /// </summary>
        static public Vector3 GetLocalHitPointWhenBulletHitMiss(Vector3 worldBulletLocation, Transform shipTransform, float shipRadius)
        {
            Vector3 bulletToShipDir = (shipTransform.position - worldBulletLocation).normalized;
            float hitMissCircleRadius = UnityEngine.Random.Range(shipRadius * MinBulletHitMissCircleRadiusMulti, shipRadius * MaxBulletHitMissCircleRadiusMulti);
            Vector3 randomPosOnHitMissCircle = GetRandomPointFromVerticalCircleOnSphere(bulletToShipDir, shipTransform.position, hitMissCircleRadius);

            Vector3 randomPointFlyDirection = randomPosOnHitMissCircle - worldBulletLocation;
            Vector3 worldHitPoint = randomPosOnHitMissCircle + randomPointFlyDirection.normalized * 
                UnityEngine.Random.Range(shipRadius * MinBulletHitMissFlyDistanceMulti, shipRadius * MaxBulletHitMissFlyDistanceMulti);

            return worldHitPoint - shipTransform.transform.position;
        }

        /// <summary>
        /// A plane through point with the given normal cuts a sphere of the given radius, centred
        /// on the same point, in a circle of that radius. A uniformly random angle then picks a
        /// point on that circle. The maths runs on double-precision Dest.Math types and is
        /// converted back to float. If FindPlane3Sphere3 reports no intersection, the centre itself
        /// is returned.
        /// </summary>
        static public Vector3 GetRandomPointFromVerticalCircleOnSphere(Vector3 normal,Vector3 point,float radius)
        {
            Vector3D v3dCenter = new Vector3D(point.x, point.y, point.z);
            Vector3D v3dNormal = new Vector3D(normal.x, normal.y, normal.z);
            
            Sphere3 sphere = new Sphere3(v3dCenter, (double)radius);
            Plane3 plane = new Plane3(v3dNormal, v3dCenter);

            Vector3D result = v3dCenter;
            Plane3Sphere3Intr intrResult;
            if (Intersection.FindPlane3Sphere3(ref plane, ref sphere, out intrResult))
            {
                float angle = UnityEngine.Random.Range(0.0f, Mathf.PI * 2.0f);
                result = intrResult.Circle.Eval((double)angle);
            }
            return new Vector3((float)result.x,(float)result.y,(float)result.z);
        }

        static public void SetRendererSortingOrderByMaterial(Renderer r)
        {
            if (r != null && r.sharedMaterial != null)
            {
                if (r.sortingOrder == 0)
                {
                    // The hash modulo 1000 lies in -999..999, so the order lands in 1..1000.
                    // Renderers whose materials share a name get the same order. Only renderers
                    // still at 0 are changed, so orders set by hand are kept.
                    r.sortingOrder = Mathf.Abs(r.sharedMaterial.name.GetHashCode() % 1000) + 1;
                }
            }
        }

        static public void SetRendererSortingOrderByMaterial(GameObject go)
        {
            // The same rule is applied to each renderer under go; inactive children are skipped
            // because includeInactive is not passed.
            Renderer[] rs = go.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                if (r != null && r.sharedMaterial != null)
                {
                    if (r.sortingOrder == 0)
                    {
                        r.sortingOrder = Mathf.Abs(r.sharedMaterial.name.GetHashCode() % 1000) + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Only direct children are checked, in child order, using a case-sensitive substring
        /// match; an empty compareStr matches every child.
        /// </summary>
        static public List<Transform> GetNameMatchedChildsFromParent(Transform parent, string compareStr)
        {
            List<Transform> resList = new List<Transform>();
            for (int i = 0; i < parent.childCount; ++i)
            {
                Transform child = parent.GetChild(i);
                if (child.name.Contains(compareStr))
                {
                    resList.Add(child);
                }
            }
            return resList;
        }

        /// <summary>
        /// 细分线条
        /// </summary>
        static public void FillLineRender(LineRenderer line, Vector3 startPos, Vector3 endPos, int segmentCount, float startWidth, float endWidth)
        {
            // Fewer than two points cannot span start to end, so the line is left unchanged.
            if (segmentCount < 2)
            {
                return;
            }
            Vector3[] linePoints = new Vector3[segmentCount];
            for (int i = 0; i < segmentCount; ++i)
            {
                // m runs from 0 to 1 in equal steps; with 3 points it is 0, 0.5 and 1, giving
                // start, midpoint and end.
                float m = (float)i / (segmentCount - 1);
                linePoints[i] = startPos * (1.0f - m) + endPos * m;
            }
            line.SetPositions(linePoints);
            line.startWidth = startWidth;
            line.endWidth = endWidth;
        }

        /// <summary>
        /// Appends both fallback paths, the full ship prefab first and then its LOD0 variant.
        /// </summary>
        public static void CollectShipDefaultErrorAssetPath(List<string> resList)
        {
            resList.Add(ShipDefaultErrorAssetPath);
            resList.Add(ShipLODDefaultErrorAssetPath);
        }

        public static GameObject GetShipDefaultErrorPrefab(ZendaNex.Runtime.TaskNs.IDynamicAssetProvider assetProvider)
        {
            return assetProvider.AllocDynamicAsset<GameObject>(SpaceObjectUtil.ShipDefaultErrorAssetPath);
        }

        public static GameObject GetShipLODDefaultErrorPrefab(ZendaNex.Runtime.TaskNs.IDynamicAssetProvider assetProvider)
        {
            return assetProvider.AllocDynamicAsset<GameObject>(SpaceObjectUtil.ShipLODDefaultErrorAssetPath);
        }

        /// <summary>
        /// 播放飞船身上的声音
        /// </summary>
        /// <param name="soundHolder">存放声音组件的容器</param>
        /// <param name="shipCtrl">飞船控制器</param>
        static public void PlaySoundOnShip(GameObject soundHolder,SpaceShipController shipCtrl)
        {
            // Searches soundHolder and its children, inactive ones included, and forwards the
            // first CRI helper's cue, play option and loop flag to the ship. Nothing plays if no
            // helper is found or its cue name is empty.
            var soundSource = soundHolder.GetComponentInChildren<EllaLio.ZendaNex.Runtime.CRIAudioSourceHelperImpl>(true);
            if (soundSource != null && !string.IsNullOrEmpty(soundSource.m_criCueName))
            {
                shipCtrl.PlaySound(soundSource.m_criCueName, soundSource.m_playSoundOption, soundSource.m_isLoop);
            }
        }
        /// <summary>
        /// This overload skips playback when shipCtrl is null.
        /// </summary>
        static public void PlaySoundOnShip(string soundName, ZendaNex.Runtime.PlaySoundOption playOption, bool isLoop,
            SpaceShipController shipCtrl)
        {
            if (shipCtrl != null)
            {
                shipCtrl.PlaySound(soundName, playOption, isLoop);
            }
        }
        static public void StopSoundOnShip(GameObject soundHolder, SpaceShipController shipCtrl)
        {
            // Stops the cue by the name held on the first helper found, the same lookup
            // PlaySoundOnShip uses, so passing the same holder stops what it started.
            var soundSource = soundHolder.GetComponentInChildren<EllaLio.ZendaNex.Runtime.CRIAudioSourceHelperImpl>(true);
            if (soundSource != null && !string.IsNullOrEmpty(soundSource.m_criCueName))
            {
                shipCtrl.StopSound(soundSource.m_criCueName);
            }
        }
        static public void StopSoundOnShip(string soundName, SpaceShipController shipCtrl)
        {
            if (shipCtrl != null)
            {
                shipCtrl.StopSound(soundName);
            }
        }

        /// <summary>
        /// Recurses depth-first through every descendant, active or not, so the whole hierarchy
        /// ends up on one layer.
        /// </summary>
        static public void SetGameObjectLayer(GameObject go,int layer)
        {
            go.layer = layer;
            for(int i = 0; i < go.transform.childCount; ++i)
            {
                SpaceObjectUtil.SetGameObjectLayer(go.transform.GetChild(i).gameObject, layer);
            }
        }
    }
}

/*
 * Client-side cache of the global scenes in the current solar system, plus a lookup for the
 * nearest star or planet. Two linked lists are kept: all scenes, and the subset whose scene type
 * is one of the wormhole types. Both are ordered by descending TargetListPriority from the scene
 * config. Full sync, single add and single remove change both lists together, and each change
 * stamps the current server time so readers can tell whether the lists changed. A solar-system
 * change event, subscribed in PostInitialize, empties both lists.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using Dest.Math;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockSolarSystemInfoClient : LogicBlockSolarSystemInfoBase
    {
        public LogicBlockSolarSystemInfoClient()
        {
            m_globalSceneList = new LinkedList<GlobalSceneInfo>();
            m_alwaysVisibleGlobalSceneList = new LinkedList<GlobalSceneInfo>();
            // DateTime.MinValue marks that the lists have never been filled or changed.
            m_globalSceneLastUpdateTime = DateTime.MinValue;
        }

        /// <summary>
        /// 后处理初始化
        /// </summary>
        /// <returns></returns>
        public override bool PostInitialize()
        {
            // Requires the character block to be a LogicBlockCharacterClient; otherwise
            // characterClient is null and the subscription throws.
            LogicBlockCharacterClient characterClient =
                m_playerContext.GetLBCharacter() as LogicBlockCharacterClient;
            characterClient.EventOnSolarSystemChanged += OnSolarSystemChanged;

            return true;
        }

        /// <summary>
        /// 全局场景信息全量同步
        /// </summary>
        /// <param name="infoList"></param>
        public void OnGlobalSceneSync(List<GlobalSceneInfo> infoList)
        {
            // 进行排序
            infoList.Sort(ComparationForGlobalScenes);

            // Both lists are rebuilt from the sorted input, so the always-visible list keeps the
            // same priority order. List.Sort is not stable, so scenes with equal priority may come
            // out in any order.
            m_globalSceneList.Clear();
            m_alwaysVisibleGlobalSceneList.Clear();
            foreach (var info in infoList)
            {
                m_globalSceneList.AddLast(info);
                if (IsGlobalSceneAlwaysVisible(info))
                {
                    m_alwaysVisibleGlobalSceneList.AddLast(info);
                }
            }
            m_globalSceneLastUpdateTime = m_playerContext.GetCurrServerTime();
        }

        /// <summary>
        /// 全局场景信息增加
        /// </summary>
        /// <param name="info"></param>
        public void OnGlobalSceneAdd(GlobalSceneInfo info)
        {
            // With an empty main list the always-visible list is also empty, since the two are
            // only changed together, so both can be appended to without searching.
            if (m_globalSceneList.Count == 0)
            {
                m_globalSceneList.AddLast(info);
                if (IsGlobalSceneAlwaysVisible(info))
                {
                    m_alwaysVisibleGlobalSceneList.AddLast(info);
                }
            }
            else
            {
                var node = m_globalSceneList.First;
                bool isAdded = false;
                while (node != null)
                {
                    // The new scene goes before the first node with a strictly lower priority,
                    // which places it after every existing scene of equal or higher priority. For
                    // example, priorities 5,3,3,1 plus a new 3 give 5,3,3,3,1.
                    if (ComparationForGlobalScenes(info, node.Value) < 0)
                    {
                        m_globalSceneList.AddBefore(node, info);
                        isAdded = true;
                        break;
                    }
                    node = node.Next;
                }

                if (!isAdded)
                {
                    m_globalSceneList.AddLast(info);
                }

                // The always-visible list is searched separately with the same insertion rule, so
                // its own order stays consistent.
                if (IsGlobalSceneAlwaysVisible(info))
                {
                    node = m_alwaysVisibleGlobalSceneList.First;
                    isAdded = false;
                    while (node != null)
                    {
                        if (ComparationForGlobalScenes(info, node.Value) < 0)
                        {
                            m_alwaysVisibleGlobalSceneList.AddBefore(node, info);
                            isAdded = true;
                            break;
                        }
                        node = node.Next;
                    }

                    if (!isAdded)
                    {
                        m_alwaysVisibleGlobalSceneList.AddLast(info);
                    }
                }
            }

            m_globalSceneLastUpdateTime = m_playerContext.GetCurrServerTime();
        }

        /// <summary>
        /// 全局场景信息移除
        /// </summary>
        /// <param name="sceneObjId"></param>
        public void OnGlobalSceneRemove(uint sceneObjId)
        {
            bool isAlwaysVisible = false;
            // Only the first scene with a matching object id is removed. The loop breaks right
            // after removing, so the enumerator is not advanced past the change. If no scene
            // matches, the lists stay unchanged but the timestamp is still updated.
            foreach (var info in m_globalSceneList)
            {
                if (info.m_objId == sceneObjId)
                {
                    if (IsGlobalSceneAlwaysVisible(info))
                    {
                        isAlwaysVisible = true;
                    }
                    m_globalSceneList.Remove(info);
                    break;
                }
            }

            // The always-visible list is searched only when the removed scene belonged to it.
            if (isAlwaysVisible)
            {
                foreach (var info in m_alwaysVisibleGlobalSceneList)
                {
                    if (info.m_objId == sceneObjId)
                    {
                        m_alwaysVisibleGlobalSceneList.Remove(info);
                        break;
                    }
                }
            }

            m_globalSceneLastUpdateTime = m_playerContext.GetCurrServerTime();
        }

        /// <summary>
        /// 获取全局场景的更新时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetGlobalSceneListLastUpdateTime()
        {
            return m_globalSceneLastUpdateTime;
        }

        /// <summary>
        /// 获取排序后的全局场景列表
        /// </summary>
        /// <returns></returns>
        public LinkedList<GlobalSceneInfo> GetGlobalSceneListInOrder()
        {
            // Returns the cached list itself, so callers see later changes, and any change they
            // make alters the cache.
            return m_globalSceneList;
        }

        /// <summary>
        /// 根据instance id获取全局场景
        /// </summary>
        /// <param name="insId"></param>
        /// <returns></returns>
        public GlobalSceneInfo? GetGlobalSceneByInstanceId(uint insId)
        {
            // Linear scan in priority order; returns the first scene with this instance id, or
            // null if none matches.
            foreach (var info in m_globalSceneList)
            {
                if (info.m_sceneInstanceId == insId)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// 根据obj id获取全局场景
        /// </summary>
        /// <param name="objId"></param>
        /// <returns></returns>
        public GlobalSceneInfo? GetGlobalSceneByObjectId(uint objId)
        {
            foreach (var info in m_globalSceneList)
            {
                if (info.m_objId == objId)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取最后战场的全局场景，如果没有就返回null
        /// </summary>
        /// <returns></returns>
        public GlobalSceneInfo? GetInfectFinalBattleGlobalScene()
        {
            // Walks in priority order and returns the first scene whose config type is the infect
            // final battle type; scenes without config are skipped.
            var node = m_globalSceneList.First;
            while (node != null)
            {
                ConfigDataSceneInfo configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(node.Value.m_sceneId);
                if (configData != null && configData.SceneType == SceneType.SceneType_InfectFinalBattle)
                {
                    return node.Value;
                }
                node = node.Next;
            }
            return null;
        }

        /// <summary>
        /// 获取永久显示的全局场景列表，如跳跃虫洞
        /// </summary>
        /// <returns></returns>
        public LinkedList<GlobalSceneInfo> GetAlwaysVisibleGlobalSceneListInOrder()
        {
            return m_alwaysVisibleGlobalSceneList;
        }

        private void OnSolarSystemChanged(int solarSystemId)
        {
            // 清空所有缓存
            m_globalSceneList.Clear();
            m_alwaysVisibleGlobalSceneList.Clear();
            m_globalSceneLastUpdateTime = m_playerContext.GetCurrServerTime();
        }

        /// <summary>
        /// 全局场景的排序函数
        /// </summary>
        /// <param name="scene1"></param>
        /// <param name="scene2"></param>
        /// <returns></returns>
        private int ComparationForGlobalScenes(GlobalSceneInfo scene1,
            GlobalSceneInfo scene2)
        {
            // Scenes with the same instance id count as equal without any config lookup.
            if (scene1.m_sceneInstanceId == scene2.m_sceneInstanceId)
            {
                return 0;
            }

            ConfigDataSceneInfo configData1 =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(scene1.m_sceneId);
            ConfigDataSceneInfo configData2 =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(scene2.m_sceneId);

            // A higher TargetListPriority sorts first. Both scene configs must exist, since they
            // are read without a null check.
            if (configData1.TargetListPriority ==
                configData2.TargetListPriority)
            {
                return 0;
            }
            else if (configData1.TargetListPriority > configData2.TargetListPriority)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// The body of the player's current solar system nearest to a location: the star, at the
        /// system's centre, or one of its planets. Only the nearest one is set in the result; both
        /// stay null when the system has no galaxy data.
        /// </summary>
        public NearestCelestialInfo GetNearestCelestial(Vector3D location)
        {
            var result = new NearestCelestialInfo();
            int solarSystemId = m_playerContext.GetLBCharacter().GetSolarSystemId();
            GDBSolarSystemInfo solarSystemInfo = m_playerContext.GetGDBHelper().GetGDBSolarSystemInfo(solarSystemId);
            if (solarSystemInfo == null)
            {
                return result;
            }

            // Starting from double.MaxValue lets the first planet win when the system has no star.
            double nearestDistancePow = double.MaxValue;
            if (solarSystemInfo.Star != null)
            {
                // The star is taken to sit at the origin, so its distance is measured from
                // (0,0,0).
                nearestDistancePow = Vector3D.DistancePow(location, new Vector3D(0.0, 0.0, 0.0));
                result.m_starInfo = solarSystemInfo.Star;
            }
            if (solarSystemInfo.Planets != null)
            {
                foreach (GDBPlanetInfo planet in solarSystemInfo.Planets)
                {
                    double distancePow = Vector3D.DistancePow(location,
                        new Vector3D(planet.LocationX, planet.LocationY, planet.LocationZ));
                    // A planet replaces the current best only when strictly closer, so on a tie
                    // the star or the earlier planet is kept. Choosing a planet clears the star so
                    // that only one body is set.
                    if (distancePow < nearestDistancePow)
                    {
                        nearestDistancePow = distancePow;
                        result.m_planetInfo = planet;
                        result.m_starInfo = null;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 根据场景类型判断是否永久显示
        /// </summary>
        /// <param name="scene"></param>
        /// <returns></returns>
        private bool IsGlobalSceneAlwaysVisible(GlobalSceneInfo scene)
        {
            // The scene's config must exist; the switch reads its SceneType without a null check.
            ConfigDataSceneInfo configDataSceneInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(scene.m_sceneId);
            switch (configDataSceneInfo.SceneType)
            {
                case SceneType.SceneType_WormholeEntry:
                case SceneType.SceneType_WormholeGate:
                case SceneType.SceneType_WormholeTunnel:
                case SceneType.SceneType_WormholeBackPoint:
                case SceneType.SceneType_WormholeSpecial:
                    return true;
            }

            return false;
        }

        private LinkedList<GlobalSceneInfo> m_globalSceneList;
        private LinkedList<GlobalSceneInfo> m_alwaysVisibleGlobalSceneList;
        /// <summary>
        /// Protected, unlike the lists, and updated by every sync, add, remove and solar-system
        /// change.
        /// </summary>
        protected DateTime m_globalSceneLastUpdateTime;
    }
}

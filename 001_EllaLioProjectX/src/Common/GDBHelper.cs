/*
 * Answers galaxy map questions for systems: which solar systems share a starfield, which lie
 * within or at a given number of jumps, and the jump route or jump count between two systems.
 * Plain lookups go straight to the injected data loader. Route queries use two graphs whose links
 * all cost one jump: one of starfields, built once by InitContext, and one of solar systems,
 * filled in one starfield at a time the first time a query needs it. A cross-starfield route is
 * found in the starfield graph first, then every starfield on it is loaded so the solar-system
 * search can pass through them. InitContext must run before cross-starfield routing, and each
 * graph is locked for every change and every search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.Utils;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common 
{
	/// <summary>
	/// Holds the two graphs, the record of which starfields are loaded and a jump-distance cache,
	/// so one instance must be shared by callers that want those caches reused.
	/// </summary>
	public class GDBHelper
	{
        /// <summary>
        /// Source of all galaxy, starfield and solar system data; the public Get* methods just
        /// forward to it.
        /// </summary>
        private IGDBDataLoader m_gdbDataLoader;

        /// <summary>
        /// Solar-system graph, grown per starfield by TryAddSolarSystemDJNodeToDijkstra and by the
        /// cross-starfield links from InitContext; every search and change on it runs under lock on
        /// this object.
        /// </summary>
        private PathFinding.Dijkstra m_dijkstra;

        /// <summary>
        /// Starfield graph, built in one step by AddStarFieldLinksToStarFieldDijkstra and used only
        /// to choose which starfields a cross-starfield route passes through.
        /// </summary>
        private PathFinding.Dijkstra m_dijkstraStarField;

        /// <summary>
        /// Maps starfield id to a map of solar system id to node; a key being present means that
        /// starfield's systems are already in m_dijkstra, and the inner map is used to keep query
        /// results inside one starfield.
        /// </summary>
        private Dictionary<int, Dictionary<int, PathFinding.DJNode>> m_starFiledIdSolarSystemDJNodeDict;
        /// <summary>
        /// Maps starfield id to its node in m_dijkstraStarField; stays empty until InitContext
        /// runs.
        /// </summary>
        private Dictionary<int, PathFinding.DJNode> m_starFieldDJNodeDict;

        /// <summary>
        /// Memo of jump distances keyed source then destination, filled only by
        /// CalcSolarSystemJumpDistanceWithCache.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> m_solarSystemDistanceDict;

        /// <summary>
        /// Records whether m_dijkstra.Initialize has already run: the first batch of nodes goes
        /// through Initialize, every later batch through AddNodes.
        /// </summary>
        private bool m_dijkstraInitlizeFlag;

        /// <summary>
        /// Only creates empty containers; no galaxy data is read until InitContext or a query runs.
        /// </summary>
        public GDBHelper(IGDBDataLoader gdbDataLoader)
        {
            m_dijkstra = new PathFinding.Dijkstra();
            m_dijkstraStarField = new PathFinding.Dijkstra();
            m_starFiledIdSolarSystemDJNodeDict = new Dictionary<int, Dictionary<int, PathFinding.DJNode>>();
            m_starFieldDJNodeDict = new Dictionary<int, PathFinding.DJNode>();
            m_solarSystemDistanceDict = new Dictionary<int, Dictionary<int, int>>();
            m_gdbDataLoader = gdbDataLoader;
        }

        /// <summary>
        /// With initAllGalaxy set, every starfield's systems are loaded up front; otherwise they
        /// load lazily per query. After that the starfield graph is built and the links between
        /// starfields are added to the system graph. Calling it twice without ClearContext in
        /// between makes the Add into m_starFieldDJNodeDict throw on a duplicate key.
        /// </summary>
        public void InitContext(bool initAllGalaxy)
        {
            if (initAllGalaxy)
            {
                GDBGalaxyInfo gdbGalaxyInfo = m_gdbDataLoader.GetGDBGalaxyInfo();
                foreach (GDBStarfieldsSimpleInfo starFieldSimpleInfo in gdbGalaxyInfo.Starfields)
                {
                    GDBStarfieldsInfo starFieldInfo = m_gdbDataLoader.GetGDBStarfieldsInfo(starFieldSimpleInfo.Id);
                    TryAddSolarSystemDJNodeToDijkstra(starFieldInfo);
                }
            }
            AddStarFieldLinksToStarFieldDijkstra();
            AddStarFieldLinkToSolarSystemDijkstra();
        }

        /// <summary>
        /// Only the two lookup dictionaries are emptied; both graphs, m_dijkstraInitlizeFlag and
        /// the distance cache keep their contents.
        /// </summary>
        public void ClearContext()
        {
            m_starFiledIdSolarSystemDJNodeDict.Clear();
            m_starFieldDJNodeDict.Clear();
        }

        public GDBGalaxyInfo GetGDBGalaxyInfo()
        {
            return m_gdbDataLoader.GetGDBGalaxyInfo();
        }

        public GDBSolarSystemInfo GetGDBSolarSystemInfo(int solarSystemId)
        {
            return m_gdbDataLoader.GetGDBSolarSystemInfo(solarSystemId);
        }

        public GDBSolarSystemSimpleInfo GetGDBSolarSystemSimpleInfo(int solarsystemId)
        {
            return m_gdbDataLoader.GetGDBSolarSystemSimpleInfo(solarsystemId);
        }

        public GDBSpaceStationInfo GetGDBSpaceStationInfo(GDBSolarSystemInfo solarSystemInfo, int spaceStationId)
        {
            return m_gdbDataLoader.GetGDBSpaceStationInfo(solarSystemInfo, spaceStationId);
        }

        public GDBStargroupInfo GetOwnerStargroupBySolarSystemId(int solarsystemId)
        {
            return m_gdbDataLoader.GetOwnerStargroupBySolarSystemId(solarsystemId);
        }

        public GDBStarfieldsInfo GetOwnerStarfieldBySolarSystemId(int solarsystemId)
        {
            return m_gdbDataLoader.GetOwnerStarfieldBySolarSystemId(solarsystemId);
        }

        /// <summary>
        /// Returns false when either system has no owning starfield, so two unknown ids are never
        /// reported as being in the same starfield.
        /// </summary>
        public bool IsInSameStarField(int srcSolarSystemId, int destSolarSystemId)
        {
            GDBStarfieldsInfo srcStarField = GetOwnerStarfieldBySolarSystemId(srcSolarSystemId);
            GDBStarfieldsInfo destStarField = GetOwnerStarfieldBySolarSystemId(destSolarSystemId);
            if (null != srcStarField && null != destStarField && destStarField.Id == srcStarField.Id)
                return true;

            return false;
        }

        /// <summary>
        /// Flattens every stargroup of the starfield that owns the given system, so the result
        /// includes that system itself; null when no starfield owns it.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo> GetSolarSystemInfoInStarField(int currSolarSystemId)
        {
            GDBStarfieldsInfo curStarField = GetOwnerStarfieldBySolarSystemId(currSolarSystemId);
            if (null != curStarField)
            {
                List<GDBSolarSystemSimpleInfo> solarSystemInfoList = new List<GDBSolarSystemSimpleInfo>();
                foreach (GDBStargroupInfo stargroupInfo in curStarField.Stargroups)
                {
                    foreach (GDBSolarSystemSimpleInfo solarSystemSimple in stargroupInfo.SolarSystems)
                    {
                        solarSystemInfoList.Add(solarSystemSimple);
                    }
                }

                return solarSystemInfoList;
            }

            return null;
        }

        /// <summary>
        /// Draws uniformly from the same flattened list as GetSolarSystemInfoInStarField; for
        /// example with 4 systems rand.Next(4) gives an index from 0 to 3. Returns null when the
        /// starfield is unknown or has no systems.
        /// </summary>
        public GDBSolarSystemSimpleInfo GetRandomSolarSystemInfoInStarField(int currSolarSystemId, System.Random rand)
        {
            GDBStarfieldsInfo curStarField = GetOwnerStarfieldBySolarSystemId(currSolarSystemId);
            if (null != curStarField)
            {
                List<GDBSolarSystemSimpleInfo> solarSystemInfoList = new List<GDBSolarSystemSimpleInfo>();
                foreach (GDBStargroupInfo stargroupInfo in curStarField.Stargroups)
                {
                    foreach (GDBSolarSystemSimpleInfo solarSystemSimple in stargroupInfo.SolarSystems)
                    {
                        solarSystemInfoList.Add(solarSystemSimple);
                    }
                }

                if(0 != solarSystemInfoList.Count)
                    return solarSystemInfoList[rand.Next(solarSystemInfoList.Count)];
            }

            return null;
        }

        /// <summary>
        /// Throws when the system has no starfield, and loads that starfield into the graph before
        /// searching.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo> FindSolarSystemInJumps(int solarsystemId, int jumps)
        {
            //该恒星系属于当前的星域
            GDBStarfieldsInfo starFiledInfo = GetOwnerStarfieldBySolarSystemId(solarsystemId);
            if (starFiledInfo == null)
            {
                throw new Exception(string.Format("GDBHelper  FindSolarSystemInJumps starFiledInfo  is null  the  SolarSystem id : {0}   ", solarsystemId));
            }
            TryAddSolarSystemDJNodeToDijkstra(starFiledInfo);

            //属于当前星域的旅行路线
            Dictionary<int, PathFinding.DJNode> solarSystemDJNodeDict = null;
            // TryAddSolarSystemDJNodeToDijkstra has just added this key, so this lookup gives the
            // node map used to filter the results below.
            if (!m_starFiledIdSolarSystemDJNodeDict.TryGetValue(starFiledInfo.Id, out solarSystemDJNodeDict))
            {
                return null;
            }

            List<GDBSolarSystemSimpleInfo> solarSystemInfoList = new List<GDBSolarSystemSimpleInfo>();
            // Zero jumps returns just the starting system without touching the graph.
            if (jumps == 0)
            {
                solarSystemInfoList.Add(GetGDBSolarSystemSimpleInfo(solarsystemId));
                return solarSystemInfoList;
            }

            List<PathFinding.DJNode> djnodeList = null;
            // The lock keeps this search from running while another thread adds nodes or searches
            // the same graph.
            lock (m_dijkstra)
            {
                //有可能不止一条到jumps的路径
                djnodeList = m_dijkstra.FindNodesWithinCost(solarsystemId, jumps, null);
            }

            //这里滤掉了不在目标星域中的恒星系，不能跳跃离开本星域
            foreach (PathFinding.DJNode djNode in djnodeList)
            {
                // m_dijkstra can also hold other loaded starfields and the cross-starfield link
                // nodes, so a node counts only if it belongs to the starting system's own
                // starfield.
                if (solarSystemDJNodeDict.ContainsKey(djNode.m_id))
                {
                    solarSystemInfoList.Add(GetGDBSolarSystemSimpleInfo(djNode.m_id));
                }
            }
            return solarSystemInfoList;
        }

        /// <summary>
        /// Same steps as FindSolarSystemInJumps, except the graph is asked for systems at exactly
        /// the given cost rather than up to it.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo> FindSolarSystemAtJumps(int solarsystemId, int jumps)
        {
            //该恒星系属于当前的星域
            GDBStarfieldsInfo starFiledInfo = GetOwnerStarfieldBySolarSystemId(solarsystemId);
            if (starFiledInfo == null)
            {
                throw new Exception(string.Format("GDBHelper  FindSolarSystemAtJumps starFiledInfo  is null  the  SolarSystem id : {0}   ", solarsystemId));
            }
            TryAddSolarSystemDJNodeToDijkstra(starFiledInfo);

            //属于当前星域的旅行路线
            Dictionary<int, PathFinding.DJNode> solarSystemDJNodeDict = null;
            if (!m_starFiledIdSolarSystemDJNodeDict.TryGetValue(starFiledInfo.Id, out solarSystemDJNodeDict))
            {
                return null;
            }

            List<GDBSolarSystemSimpleInfo> solarSystemInfoList = new List<GDBSolarSystemSimpleInfo>();
            if (jumps == 0)
            {
                solarSystemInfoList.Add(GetGDBSolarSystemSimpleInfo(solarsystemId));
                return solarSystemInfoList;
            }

            List<PathFinding.DJNode> djnodeList = null;
            lock (m_dijkstra)
            {
                //有可能不止一条到jumps的路径
                djnodeList = m_dijkstra.FindNodesEqualCost(solarsystemId, jumps, null);
            }

            //这里滤掉了不在目标星域中的恒星系，不能跳跃离开本星域
            foreach (PathFinding.DJNode djNode in djnodeList)
            {
                if (solarSystemDJNodeDict.ContainsKey(djNode.m_id))
                {
                    solarSystemInfoList.Add(GetGDBSolarSystemSimpleInfo(djNode.m_id));
                }
            }
            return solarSystemInfoList;
        }

        /// <summary>
        /// Returns an array indexed by jump count, so result[k] lists the same-starfield systems
        /// the graph reports at cost k; for maxJumps 2 the array has slots 0, 1 and 2. A maxJumps
        /// below -1 makes the array length negative, and the array allocation throws.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo>[] FindSolarSystemsWithinJumpsGroupByJumps(int solarsystemId, int maxJumps)
        {
            //该恒星系属于当前的星域
            GDBStarfieldsInfo starFiledInfo = GetOwnerStarfieldBySolarSystemId(solarsystemId);
            if (starFiledInfo == null)
            {
                throw new Exception(string.Format("GDBHelper  FindNodesWithinJumpsGroupByJumps starFiledInfo  is null  the  SolarSystem id : {0}   ", solarsystemId));
            }
            TryAddSolarSystemDJNodeToDijkstra(starFiledInfo);

            //属于当前星域的旅行路线
            Dictionary<int, PathFinding.DJNode> solarSystemDJNodeDict = null;
            if (!m_starFiledIdSolarSystemDJNodeDict.TryGetValue(starFiledInfo.Id, out solarSystemDJNodeDict))
            {
                return null;
            }

            List<PathFinding.DJNode>[] djnodeListGroupByCost;
            lock (m_dijkstra)
            {
                // Each slot of the returned grouping is read below by index, from 0 through
                // maxJumps.
                djnodeListGroupByCost = m_dijkstra.FindNodesWithinCostLimitGroupByCost(solarsystemId, maxJumps, null);
            }
            //这里滤掉了不在目标星域中的恒星系，不能跳跃离开本星域
            List<GDBSolarSystemSimpleInfo>[] result = new List<GDBSolarSystemSimpleInfo>[maxJumps + 1];
            for (int i = 0; i <= maxJumps; ++i)
            {
                result[i] = new List<GDBSolarSystemSimpleInfo>();

                List<PathFinding.DJNode> djnodeList = djnodeListGroupByCost[i];
                foreach (PathFinding.DJNode djNode in djnodeList)
                {
                    // Nodes outside the starting starfield are skipped, as in the other jump
                    // queries.
                    if (!solarSystemDJNodeDict.ContainsKey(djNode.m_id))
                        continue;

                    GDBSolarSystemSimpleInfo simpleInfo = GetGDBSolarSystemSimpleInfo(djNode.m_id);
                    // A system the loader cannot describe is logged and left out, so slot counts
                    // can be lower than the node counts from the graph.
                    if (null == simpleInfo)
                    {
                        CommonLogHelper.LogImp.ErrorLog(true, "FindNodesWithinJumpsGroupByJumps error,simpleInfo not found for solarSystem {0}", new object[] { djNode.m_id });
                        continue;
                    }

                    result[i].Add(simpleInfo);
                }
            }

            return result;
        }

        /// <summary>
        /// Same id gives 0 without a search. Every link costs one jump, so a path of N nodes is N -
        /// 1 jumps; for example the path A, B, C gives 2. Returns -1 when there is no path or the
        /// path has one node or fewer. Unknown starfields throw from FindPathInternal.
        /// </summary>
        public int CalcSolarSystemJumpDistance(int srcSolarsystemId, int destSolarsystemId)
        {
            if (srcSolarsystemId == destSolarsystemId)
                return 0;

            var djNodeList = FindPathInternal(srcSolarsystemId, destSolarsystemId);
            if (null == djNodeList)
                return -1;

            if (djNodeList.Count <= 1)
                return -1;

            return djNodeList.Count - 1;
        }

        /// <summary>
        /// Both hits and misses are cached, including -1 for unreachable pairs, and (a, b) and (b,
        /// a) are stored apart. An exception from the calculation leaves nothing cached because Add
        /// runs only after it returns.
        /// </summary>
        public int CalcSolarSystemJumpDistanceWithCache(int srcSolarSystemId, int destSolarSystemId)
        {
            Dictionary<int, int> destDict;
            if (!m_solarSystemDistanceDict.TryGetValue(srcSolarSystemId, out destDict))
            {
                destDict = new Dictionary<int, int>();
                m_solarSystemDistanceDict.Add(srcSolarSystemId, destDict); 
            }

            int distance;
            if (!destDict.TryGetValue(destSolarSystemId, out distance))
            {
                distance = CalcSolarSystemJumpDistance(srcSolarSystemId, destSolarSystemId);
                destDict.Add(destSolarSystemId, distance);
            }

            return distance;
        }

        /// <summary>
        /// Returns the route as simple infos in the order the path lists them, start and end
        /// included; null when there is no path or it has one node or fewer.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo> FindPath(int srcSolarsystemId, int destSolarsystemId)
        {
            List<PathFinding.DJNode> djNodeList = FindPathInternal(srcSolarsystemId, destSolarsystemId);
            if (null == djNodeList)
                return null;
            if (djNodeList.Count <= 1)
                return null;

            List<GDBSolarSystemSimpleInfo> pathInfoList = new List<GDBSolarSystemSimpleInfo>();
            foreach (PathFinding.DJNode node in djNodeList)
            {
                pathInfoList.Add(GetGDBSolarSystemSimpleInfo(node.m_id));
            }

            return pathInfoList;
        }

        /// <summary>
        /// Throws when either system has no starfield. Within one starfield only that starfield is
        /// loaded. Across starfields the starfield graph picks the chain of fields, and every field
        /// on it is loaded so the system search can cross them through the link nodes added in
        /// InitContext. The system search then runs on the whole graph, which may also hold other
        /// starfields loaded earlier.
        /// </summary>
        protected List<PathFinding.DJNode> FindPathInternal(int srcSolarsystemId, int destSolarsystemId)
        {
            //先找出src 和des 属于那个星域，然后计算出这两个星域的路线
            GDBStarfieldsInfo srcStarFiledInfo = GetOwnerStarfieldBySolarSystemId(srcSolarsystemId);
            if (srcStarFiledInfo == null)
            {
                throw new Exception(string.Format("GDBHelper   can' find  StarFiledInfo srcSolarsystemId = {0}  ", srcSolarsystemId));
            }
            GDBStarfieldsInfo destStarFieldInfo = GetOwnerStarfieldBySolarSystemId(destSolarsystemId);
            if (destStarFieldInfo == null)
            {
                throw new Exception(string.Format("GDBHelper   can' find  StarFiledInfo  destSolarsystemId={0}.", destSolarsystemId));
            }

            //如果出发的星域和目的的星域是同一个星域
            if (srcStarFiledInfo.Id == destStarFieldInfo.Id)
            {
                TryAddSolarSystemDJNodeToDijkstra(srcStarFiledInfo);
            }
            else
            {
                // These lookups return null unless InitContext has built the starfield graph, and
                // the m_links checks below would then throw.
                PathFinding.DJNode srcDJNodeInStarField = GetStarFieldDJNode(srcStarFiledInfo.Id);
                PathFinding.DJNode destDJNodeInStarField = GetStarFieldDJNode(destStarFieldInfo.Id);
                //找到两个星域的路线 //这样两个星域可能是不通的
                if (srcDJNodeInStarField.m_links == null || srcDJNodeInStarField.m_links.Count == 0 || destDJNodeInStarField.m_links == null || destDJNodeInStarField.m_links.Count == 0)
                {
                    return null;
                }
                List<PathFinding.DJNode> starFieldsList = null;
                lock (m_dijkstraStarField)
                {
                    starFieldsList = m_dijkstraStarField.FindPath(srcDJNodeInStarField, destDJNodeInStarField, null);
                }
                if (starFieldsList == null)
                {
                    return null;
                }

                //添加星域中的恒星系节点
                foreach (PathFinding.DJNode djnode in starFieldsList)
                {
                    // Nodes in the starfield graph carry starfield ids, so each one is turned back
                    // into full starfield data to load its systems.
                    GDBStarfieldsInfo starFieldInfo = m_gdbDataLoader.GetGDBStarfieldsInfo(djnode.m_id);
                    if (starFieldInfo == null)
                    {
                        throw new Exception(string.Format("GDBHelper   can' find  starFiledInfo = {0}  ", djnode.m_id));
                    }
                    TryAddSolarSystemDJNodeToDijkstra(starFieldInfo);
                }
            }


            // Only nodes held in m_starFiledIdSolarSystemDJNodeDict are returned here, which the
            // loading above guarantees for both ends unless the starfield's data lacks the system.
            PathFinding.DJNode srcDJNode = GetDJNodeBySolarsystemId(srcSolarsystemId);
            if (srcDJNode == null)
            {
                throw new Exception(string.Format("GDBHelper   can' find  srcSolarsystemId = {0}  ", srcSolarsystemId));
            }

            PathFinding.DJNode destDJNode = GetDJNodeBySolarsystemId(destSolarsystemId);
            if (destDJNode == null)
            {
                throw new Exception(string.Format("GDBHelper   can' find  destSolarsystemId = {0}  ", destSolarsystemId));
            }

            // A system with no links at all cannot be reached or left, so there is no route.
            if (srcDJNode.m_links == null || srcDJNode.m_links.Count == 0)
            {
                return null;
            }
            if (destDJNode.m_links == null || destDJNode.m_links.Count == 0)
            {
                return null;
            }

            List<PathFinding.DJNode> djNodeList = null;
            lock (m_dijkstra)
            {
                djNodeList = m_dijkstra.FindPath(srcDJNode, destDJNode, null);
            }
            return djNodeList;
        }

        /// <summary>
        /// Uses check, lock, check again: the first check skips the common already-loaded case
        /// without locking. The node list is built outside the lock, so the lock is held only while
        /// inserting. When another thread has loaded the same starfield in the meantime, the second
        /// check returns and the built list is discarded.
        /// </summary>
        private void TryAddSolarSystemDJNodeToDijkstra(GDBStarfieldsInfo starFieldInfo)
        {
            Dictionary<int, PathFinding.DJNode> solarSystemDJNodeDict = null;
            //这个星域的恒星系是否添加过
            if (m_starFiledIdSolarSystemDJNodeDict.TryGetValue(starFieldInfo.Id, out solarSystemDJNodeDict))
                return;

            //所有的恒星系设置为PathFinding.DJNode
            List<PathFinding.DJNode> solarSystemDJNodeList = GetDJNodeListByStarFieldInfo(starFieldInfo);

            lock (m_dijkstra)
            {
                if (m_starFiledIdSolarSystemDJNodeDict.ContainsKey(starFieldInfo.Id))
                    return;

                if (m_dijkstraInitlizeFlag)//初始化过
                {
                    m_dijkstra.AddNodes(solarSystemDJNodeList);
                }
                else
                {
                    m_dijkstra.Initialize(solarSystemDJNodeList);
                    m_dijkstraInitlizeFlag = true;
                }

            // The node map is added last and still under the lock, so the key becomes visible only
            // after the nodes are already in m_dijkstra.
            solarSystemDJNodeDict = new Dictionary<int, PathFinding.DJNode>();
            foreach (var djnode in solarSystemDJNodeList)
            {
                solarSystemDJNodeDict.Add(djnode.m_id, djnode);
            }
            m_starFiledIdSolarSystemDJNodeDict.Add(starFieldInfo.Id, solarSystemDJNodeDict);
            }
        }

        /// <summary>
        /// Makes one node per solar system in every stargroup. Each starfield link is treated as
        /// two-way at cost 1: link 5 to 9 gives node 5 a link to 9 and node 9 a link to 5. The
        /// whole link list is scanned once per system, and a link whose other end lies outside this
        /// starfield still yields a link to that id.
        /// </summary>
        private List<PathFinding.DJNode> GetDJNodeListByStarFieldInfo(GDBStarfieldsInfo starFieldInfo)
        {
            List<PathFinding.DJNode> solarSystemDJNodeList = new List<PathFinding.DJNode>();
            foreach (GDBStargroupInfo stargroupInfo in starFieldInfo.Stargroups)
            {
                foreach (GDBSolarSystemSimpleInfo solarSystemInfo in stargroupInfo.SolarSystems)
                {
                    PathFinding.DJNode djNode = new PathFinding.DJNode(solarSystemInfo.Id, null);
                    foreach (GDBLinkInfo linkInfo in starFieldInfo.LinkList)
                    {
                        if (linkInfo.FromSolarSystemID == solarSystemInfo.Id)
                        {
                            PathFinding.DJLink djLink = new PathFinding.DJLink(solarSystemInfo.Id, linkInfo.ToSolarSystemID, 1);
                            djNode.AddLink(djLink);
                        }
                        else if (linkInfo.ToSolarSystemID == solarSystemInfo.Id)
                        {
                            PathFinding.DJLink djLink = new PathFinding.DJLink(solarSystemInfo.Id, linkInfo.FromSolarSystemID, 1);
                            djNode.AddLink(djLink);
                        }
                    }
                    solarSystemDJNodeList.Add(djNode);
                }
            }
            return solarSystemDJNodeList;
        }

        /// <summary>
        /// Builds the starfield graph with the same two-way, cost-1 rule, using the galaxy links'
        /// starfield ids, and records every node in m_starFieldDJNodeDict. Initialize is called
        /// rather than AddNodes, so the graph is built once per InitContext.
        /// </summary>
        private void AddStarFieldLinksToStarFieldDijkstra()
        {
            GDBGalaxyInfo gdbGalaxyInfo = m_gdbDataLoader.GetGDBGalaxyInfo();
            List<PathFinding.DJNode> starFieldDJNodeList = new List<PathFinding.DJNode>();
            foreach (GDBStarfieldsSimpleInfo starFieldInfo in gdbGalaxyInfo.Starfields)
            {
                PathFinding.DJNode djNode = new PathFinding.DJNode(starFieldInfo.Id, null);
                foreach (GDBLinkInfo linkInfo in gdbGalaxyInfo.LinkList)
                {
                    if (linkInfo.FromStarfieldID == starFieldInfo.Id)
                    {
                        PathFinding.DJLink djLink = new PathFinding.DJLink(starFieldInfo.Id, linkInfo.ToStarfieldID, 1);
                        djNode.AddLink(djLink);
                    }
                    else if (linkInfo.ToStarfieldID == starFieldInfo.Id)
                    {
                        PathFinding.DJLink djLink = new PathFinding.DJLink(starFieldInfo.Id, linkInfo.FromStarfieldID, 1);
                        djNode.AddLink(djLink);
                    }
                }

                starFieldDJNodeList.Add(djNode);
                m_starFieldDJNodeDict.Add(djNode.m_id, djNode);
            }

            lock (m_dijkstraStarField)
            {
                m_dijkstraStarField.Initialize(starFieldDJNodeList);
            }
        }

        /// <summary>
        /// For each galaxy link, adds one node at each end that carries only that link's direction,
        /// so two starfields' systems become connected in m_dijkstra. These nodes are never put in
        /// m_starFiledIdSolarSystemDJNodeDict, so GetDJNodeBySolarsystemId never returns them and
        /// the jump queries filter them out.
        /// </summary>
        private void AddStarFieldLinkToSolarSystemDijkstra()
        {
            GDBGalaxyInfo gdbGalaxyInfo = m_gdbDataLoader.GetGDBGalaxyInfo();
            List<PathFinding.DJNode> solarSystemDJNodeList = new List<PathFinding.DJNode>();
            foreach (GDBLinkInfo linkInfo in gdbGalaxyInfo.LinkList)
            {
                PathFinding.DJNode fromSolarSystemDJNode = new PathFinding.DJNode(linkInfo.FromSolarSystemID, null);
                PathFinding.DJLink fromToSolarSystemDJLink = new PathFinding.DJLink(linkInfo.FromSolarSystemID, linkInfo.ToSolarSystemID, 1);
                fromSolarSystemDJNode.AddLink(fromToSolarSystemDJLink);
                solarSystemDJNodeList.Add(fromSolarSystemDJNode);

                PathFinding.DJNode toSolarSystemDJNode = new PathFinding.DJNode(linkInfo.ToSolarSystemID, null);
                PathFinding.DJLink toFromSolarSystemDJLink = new PathFinding.DJLink(linkInfo.ToSolarSystemID, linkInfo.FromSolarSystemID, 1);
                toSolarSystemDJNode.AddLink(toFromSolarSystemDJLink);
                solarSystemDJNodeList.Add(toSolarSystemDJNode);
            }

            // With no galaxy links nothing is added, and m_dijkstraInitlizeFlag stays as it was.
            if (solarSystemDJNodeList.Count > 0)
            {
                lock (m_dijkstra)
                {
                    if (m_dijkstraInitlizeFlag)
                    {
                        m_dijkstra.AddNodes(solarSystemDJNodeList);
                    }
                    else
                    {
                        m_dijkstra.Initialize(solarSystemDJNodeList);
                        m_dijkstraInitlizeFlag = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the system has no starfield, when that starfield has not been loaded
        /// yet, or when the system is not in its node map.
        /// </summary>
        private PathFinding.DJNode GetDJNodeBySolarsystemId(int solarsystemId)
        {
            GDBStarfieldsInfo starFieldInfo = GetOwnerStarfieldBySolarSystemId(solarsystemId);
            if (starFieldInfo == null)
            {
                return null;
            }
            Dictionary<int, PathFinding.DJNode> solarSystemDJNodeDict = null;
            PathFinding.DJNode djNode = null;
            if (m_starFiledIdSolarSystemDJNodeDict.TryGetValue(starFieldInfo.Id, out solarSystemDJNodeDict))
            {
                solarSystemDJNodeDict.TryGetValue(solarsystemId, out djNode);
            }

            return djNode;
        }

        /// <summary>
        /// Returns null for an unknown starfield id, or for any id before InitContext has run.
        /// </summary>
        private PathFinding.DJNode GetStarFieldDJNode(int starFieldId)
        {
            PathFinding.DJNode djNode = null;
            m_starFieldDJNodeDict.TryGetValue(starFieldId, out djNode);

            return djNode;
        }
    }
}

using System;
using System.Collections.Generic;

namespace EllaLio.PathFinding
{
    /// <summary>
    /// Shortest paths over a graph of DJNode and DJLink, keyed by node id. Nodes added twice under
    /// one id are joined: the links of the later node are added to the node already held, so
    /// separate batches (for example one star field after another, then the links between them)
    /// form one graph. Link costs are taken to be zero or more.
    /// </summary>
    public class Dijkstra
    {
        private readonly Dictionary<int, DJNode> m_nodeDict = new Dictionary<int, DJNode>();

        /// <summary>
        /// Starts a new graph from the given nodes, dropping any held before.
        /// </summary>
        public void Initialize(List<DJNode> nodes)
        {
            m_nodeDict.Clear();
            AddNodes(nodes);
        }

        public void AddNodes(List<DJNode> nodes)
        {
            if (nodes == null)
            {
                return;
            }
            foreach (DJNode node in nodes)
            {
                AddNode(node);
            }
        }

        private void AddNode(DJNode node)
        {
            if (node == null)
            {
                return;
            }
            DJNode held;
            if (!m_nodeDict.TryGetValue(node.m_id, out held))
            {
                m_nodeDict.Add(node.m_id, node);
                return;
            }
            if (ReferenceEquals(held, node) || node.m_links == null)
            {
                return;
            }
            foreach (DJLink link in node.m_links)
            {
                if (!HasLinkTo(held, link.m_toNodeId))
                {
                    held.AddLink(link);
                }
            }
        }

        private DJNode GetNode(int id)
        {
            DJNode node;
            m_nodeDict.TryGetValue(id, out node);
            return node;
        }

        /// <summary>
        /// The cheapest route from src to dest, both ends included, or null when dest cannot be
        /// reached. Nodes the filter rejects are not passed through (the start is never tested);
        /// a null filter lets every node through.
        /// </summary>
        public List<DJNode> FindPath(DJNode src, DJNode dest, Func<DJNode, bool> nodeFilter)
        {
            if (src == null || dest == null)
            {
                return null;
            }
            DJNode start = GetNode(src.m_id);
            if (start == null || GetNode(dest.m_id) == null)
            {
                return null;
            }

            Dictionary<int, int> prevDict;
            Dictionary<int, int> costDict = Search(start, int.MaxValue, nodeFilter, dest.m_id, out prevDict);
            if (!costDict.ContainsKey(dest.m_id))
            {
                return null;
            }

            List<DJNode> path = new List<DJNode>();
            int currId = dest.m_id;
            path.Add(GetNode(currId));
            int prevId;
            while (prevDict.TryGetValue(currId, out prevId))
            {
                path.Add(GetNode(prevId));
                currId = prevId;
            }
            path.Reverse();
            return path;
        }

        /// <summary>
        /// Every node whose cheapest route from the start costs no more than maxCost, the start
        /// itself first (cost 0), then by rising cost.
        /// </summary>
        public List<DJNode> FindNodesWithinCost(int startId, int maxCost, Func<DJNode, bool> nodeFilter)
        {
            List<DJNode> result = new List<DJNode>();
            foreach (List<DJNode> group in FindNodesWithinCostLimitGroupByCost(startId, maxCost, nodeFilter))
            {
                result.AddRange(group);
            }
            return result;
        }

        /// <summary>
        /// Every node whose cheapest route from the start costs exactly cost.
        /// </summary>
        public List<DJNode> FindNodesEqualCost(int startId, int cost, Func<DJNode, bool> nodeFilter)
        {
            if (cost < 0)
            {
                return new List<DJNode>();
            }
            return FindNodesWithinCostLimitGroupByCost(startId, cost, nodeFilter)[cost];
        }

        /// <summary>
        /// Entry i of the returned array (0 to maxCost, each one a list, maybe empty) holds the
        /// nodes whose cheapest route from the start costs exactly i.
        /// </summary>
        public List<DJNode>[] FindNodesWithinCostLimitGroupByCost(int startId, int maxCost, Func<DJNode, bool> nodeFilter)
        {
            int groupCount = maxCost < 0 ? 0 : maxCost + 1;
            List<DJNode>[] result = new List<DJNode>[groupCount];
            for (int i = 0; i < groupCount; ++i)
            {
                result[i] = new List<DJNode>();
            }

            DJNode start = GetNode(startId);
            if (start == null || groupCount == 0)
            {
                return result;
            }

            Dictionary<int, int> prevDict;
            Dictionary<int, int> costDict = Search(start, maxCost, nodeFilter, null, out prevDict);
            List<KeyValuePair<int, int>> reached = new List<KeyValuePair<int, int>>(costDict);
            reached.Sort((a, b) => a.Value != b.Value ? a.Value.CompareTo(b.Value) : a.Key.CompareTo(b.Key));
            foreach (KeyValuePair<int, int> pair in reached)
            {
                result[pair.Value].Add(GetNode(pair.Key));
            }
            return result;
        }

        /// <summary>
        /// Settles nodes by rising cost from start, stopping past maxCost or once stopId is
        /// settled. Returns the settled costs; prevDict gives each settled node's predecessor.
        /// </summary>
        private Dictionary<int, int> Search(DJNode start, int maxCost, Func<DJNode, bool> nodeFilter, int? stopId, out Dictionary<int, int> prevDict)
        {
            Dictionary<int, int> settled = new Dictionary<int, int>();
            Dictionary<int, int> bestCost = new Dictionary<int, int>();
            prevDict = new Dictionary<int, int>();
            PriorityQueue<int, long> open = new PriorityQueue<int, long>();

            bestCost[start.m_id] = 0;
            open.Enqueue(start.m_id, 0L);
            while (open.Count > 0)
            {
                int nodeId;
                long queuedCost;
                open.TryDequeue(out nodeId, out queuedCost);
                if (settled.ContainsKey(nodeId) || queuedCost != bestCost[nodeId])
                {
                    continue;
                }
                int cost = (int)queuedCost;
                if (cost > maxCost)
                {
                    break;
                }
                settled.Add(nodeId, cost);
                if (stopId.HasValue && stopId.Value == nodeId)
                {
                    break;
                }

                DJNode node = GetNode(nodeId);
                if (node == null || node.m_links == null)
                {
                    continue;
                }
                foreach (DJLink link in node.m_links)
                {
                    if (settled.ContainsKey(link.m_toNodeId))
                    {
                        continue;
                    }
                    DJNode next = GetNode(link.m_toNodeId);
                    if (next == null || (nodeFilter != null && !nodeFilter(next)))
                    {
                        continue;
                    }
                    long nextCost = (long)cost + Math.Max(link.m_cost, 0);
                    if (nextCost > int.MaxValue)
                    {
                        continue;
                    }
                    int known;
                    if (bestCost.TryGetValue(link.m_toNodeId, out known) && known <= nextCost)
                    {
                        continue;
                    }
                    bestCost[link.m_toNodeId] = (int)nextCost;
                    prevDict[link.m_toNodeId] = nodeId;
                    open.Enqueue(link.m_toNodeId, nextCost);
                }
            }

            // Predecessors of nodes left unsettled are not part of any returned route.
            return settled;
        }

        private static bool HasLinkTo(DJNode node, int toNodeId)
        {
            if (node.m_links == null)
            {
                return false;
            }
            foreach (DJLink link in node.m_links)
            {
                if (link.m_toNodeId == toNodeId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

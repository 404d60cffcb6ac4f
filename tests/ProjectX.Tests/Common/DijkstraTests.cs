/*
 * Checks the Dijkstra path finder over small graphs of two-way links. It picks the cheapest route,
 * obeys a node filter, and follows links added in a later batch under a known id. It returns null
 * when no route exists and groups nodes by their cost from a start node.
 */
using System.Collections.Generic;
using System.Linq;
using EllaLio.PathFinding;
using Xunit;

namespace ProjectX.Tests.Common
{
    public class DijkstraTests
    {
        // Two-way link of the given cost, as GDBHelper builds jumps between solar systems.
        private static void Join(Dictionary<int, DJNode> nodes, int a, int b, int cost)
        {
            nodes[a].AddLink(new DJLink(a, b, cost));
            nodes[b].AddLink(new DJLink(b, a, cost));
        }

        [Fact]
        public void TakesTheCheapestRouteAndJoinsNodesAddedLater()
        {
            // 1 - 2 - 3 - 4 costs 3; the short cut 1 - 4 costs 5.
            var nodes = new[] { 1, 2, 3, 4 }.ToDictionary(id => id, id => new DJNode(id));
            Join(nodes, 1, 2, 1);
            Join(nodes, 2, 3, 1);
            Join(nodes, 3, 4, 1);
            Join(nodes, 1, 4, 5);
            var dijkstra = new Dijkstra();
            dijkstra.Initialize(nodes.Values.ToList());

            // This search has no filter. The three-link route costs 3, against 5 for the direct
            // link, so it wins.
            List<DJNode> path = dijkstra.FindPath(nodes[1], nodes[4], null);
            Assert.Equal(new[] { 1, 2, 3, 4 }, path.Select(n => n.m_id));

            // Keeping node 2 out sends the route over the dear link.
            path = dijkstra.FindPath(nodes[1], nodes[4], n => n.m_id != 2);
            Assert.Equal(new[] { 1, 4 }, path.Select(n => n.m_id));

            // A second batch under the same id 4 brings a link to a new node 5.
            var node4Again = new DJNode(4);
            node4Again.AddLink(new DJLink(4, 5, 1));
            var node5 = new DJNode(5);
            node5.AddLink(new DJLink(5, 4, 1));
            dijkstra.AddNodes(new List<DJNode> { node4Again, node5 });
            // The search still starts from the first batch's node 1, yet reaches node 5 through
            // the link that the second node 4 brought. The route 1-2-3-4-5 costs 4.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, dijkstra.FindPath(nodes[1], node5, null).Select(n => n.m_id));

            // Unknown or unlinked ends have no route.
            dijkstra.AddNodes(new List<DJNode> { new DJNode(9) });
            Assert.Null(dijkstra.FindPath(nodes[1], new DJNode(9), null));
        }

        [Fact]
        public void GroupsNodesByJumps()
        {
            var nodes = new[] { 1, 2, 3, 4 }.ToDictionary(id => id, id => new DJNode(id));
            Join(nodes, 1, 2, 1);
            Join(nodes, 2, 3, 1);
            Join(nodes, 3, 4, 1);
            var dijkstra = new Dijkstra();
            dijkstra.Initialize(nodes.Values.ToList());

            // On the chain 1-2-3-4, starting at node 2 with a limit of 2, the array holds one list
            // per cost from 0 to 2. Node 2 itself has cost 0, nodes 1 and 3 have cost 1, and node
            // 4 has cost 2.
            List<DJNode>[] groups = dijkstra.FindNodesWithinCostLimitGroupByCost(2, 2, null);
            Assert.Equal(3, groups.Length);
            Assert.Equal(new[] { 2 }, groups[0].Select(n => n.m_id));
            Assert.Equal(new[] { 1, 3 }, groups[1].Select(n => n.m_id));
            Assert.Equal(new[] { 4 }, groups[2].Select(n => n.m_id));

            // Only node 4 lies at exactly cost 2 from node 2.
            Assert.Equal(new[] { 4 }, dijkstra.FindNodesEqualCost(2, 2, null).Select(n => n.m_id));
            // The within-cost search includes the start node: node 1 at cost 0 and node 2 at cost
            // 1.
            Assert.Equal(new[] { 1, 2 }, dijkstra.FindNodesWithinCost(1, 1, null).Select(n => n.m_id));
        }
    }
}

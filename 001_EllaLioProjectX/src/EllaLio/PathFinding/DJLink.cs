/*
 * A directed, weighted edge from one node id to another, used by the path-finding node graph.
 */
namespace EllaLio.PathFinding
{
    public class DJLink
    {
		public int m_fromNodeId;
        public int m_toNodeId;
        public int m_cost;

        public DJLink(int fromId, int toId, int cost)
        {
			m_fromNodeId = fromId;
            m_toNodeId = toId;
            m_cost = cost;
        }
    }
}

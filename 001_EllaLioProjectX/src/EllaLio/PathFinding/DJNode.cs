/*
 * A graph node holding its id and outgoing links. The links list may start null and is created on
 * the first AddLink.
 */
namespace EllaLio.PathFinding
{
    public class DJNode
    {
        public System.Collections.Generic.List<DJLink> m_links;
		public int m_id;

        public DJNode(int id, System.Collections.Generic.List<DJLink> links = null)
        {
            m_id = id;
            m_links = links;
        }

		public void AddLink(DJLink link)
		{
			if (m_links == null)
			{
				m_links = new System.Collections.Generic.List<DJLink> ();
			}

			m_links.Add(link);
		}
    }
}

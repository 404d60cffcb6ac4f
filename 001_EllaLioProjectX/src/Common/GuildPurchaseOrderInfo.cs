/*
 * A guild purchase order for one auction item id, with remaining and running counts, an instance
 * id, a version and a list of log rows that starts empty.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildPurchaseOrderInfo
	{
        public GuildPurchaseOrderInfo()
        {
            m_logList = new List<GuildPurchaseLogInfo>();
        }

		public int m_auctionItemId;
		public long m_restItemCount;
		public ulong m_instanceId;
		public long m_addUpCount;
		public List<GuildPurchaseLogInfo> m_logList;
		public int m_version;
	}
}

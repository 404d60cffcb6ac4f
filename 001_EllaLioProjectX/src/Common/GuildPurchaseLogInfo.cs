/*
 * One log row of a guild purchase order: log type, the operator's job and name, running, remaining
 * and completed amounts, and when it happened.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildPurchaseLogInfo
	{
        public GuildPurchaseLogInfo()
        {
        }
		public GuildPurchaseLogType m_type;
		public GuildJobType m_operatorJob; // 操作人职位
		public string m_operatorName; // 操作人名字
		public long m_addUpCount; // 运送累计量
		public long m_restCount; // 剩余数量
		public DateTime m_time;
		public long m_completedCount; // 完成采购单的量
	}
}

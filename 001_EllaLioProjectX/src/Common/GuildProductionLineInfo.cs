/*
 * Describes one guild production line and uses its template id, end time and speed-up seconds to
 * tell whether it is idle, producing or done, and how long remains.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class GuildProductionLineInfo
	{
        public GuildProductionLineInfo()
        {
        }
		public ulong m_productionLineId; 
		public int m_productionTempleteId; // 产出物GUILD_PRODUCTION_TEMPLETE::m_id，为0的时候表示此条产线处于空闲状态
		public int m_productionCount; // 产出数量
		public int m_solarSystemId; // 所在星系
		public ulong m_factoryInstanceId; // 所在建筑ID
		public int m_lineLevel; // 产线等级
		public DateTime m_startTime; // 开始时间
		public DateTime m_endTime; // 结束时间
		public int m_speedUpReduceTime; // 加速减少时间
		public List<CostInfo> m_costList; // 资金消耗
		public ulong m_tradeMoneyCost;
		public ulong m_reportId;

		public bool IsIdle()
		{
			return this.m_productionTempleteId == 0;
		}

		/// <summary>
		/// For a non-idle line, this and IsProduceCompleted are exact opposites because they apply
		/// &gt; and &lt;= to the same shifted time.
		/// </summary>
		public bool IsInProduce(DateTime currTime)
		{
			return (!this.IsIdle()) && (this.m_endTime > currTime.AddSeconds(this.m_speedUpReduceTime));
		}

		public bool IsProduceCompleted(DateTime currTime)
		{
			return (!this.IsIdle()) && (this.m_endTime <= currTime.AddSeconds(this.m_speedUpReduceTime));
		}

		public TimeSpan GetProductionRestTime(DateTime currTime)
		{
			// The speed-up moves the current time forward. For example, endTime 12:00, currTime
			// 11:50 and speedUp 600 give 12:00, which is not later, so the rest time is zero.
			if (this.m_endTime > currTime.AddSeconds(this.m_speedUpReduceTime)) 
			{
				return this.m_endTime - currTime.AddSeconds(this.m_speedUpReduceTime);
			}
			else
			{
				return TimeSpan.Zero;
			}
		}
	}
}

/*
 * Serializable state of one production line: its index, blueprint and count, start and end times,
 * the working captain's instance id, costs and a completion-notified flag.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class ProductionLineInfo
	{
		public int m_index;
		public int m_blueprintId;
		public bool m_blueprintBind;
		public int m_blueprintCount;
		public DateTime m_startTime;
		public DateTime m_endTime;
		public ulong m_workingCaptain;
		public List<CostInfo> m_costList;
		public bool m_isCompleteNotified;
	}
}

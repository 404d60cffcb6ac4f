/*
 * Serializable record of free slot count, queued item indexes, and a start and end time that stay
 * DateTime.MaxValue until set.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class CrackSlotInfo
	{
		public CrackSlotInfo()
		{
			this.m_inQueueItemIndexList = new List<int>();
			this.m_startTime = DateTime.MaxValue;
			this.m_endTime = DateTime.MaxValue;
		}

		public int m_availableSlotCount;
		public List<int> m_inQueueItemIndexList;
		public DateTime m_startTime;
		public DateTime m_endTime;
	}
}

/*
 * Pairs a month card id with the time it expires.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	public class MonthCardInfo
	{
		public int m_monthCardId;
		public DateTime m_expiredTime;
	}
}

/*
 * Serializable redeploy record with a start time, two charging end times and a destination solar
 * system and station. Both helpers measure against the original charging end time, not
 * m_redeployChargingEndTime.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class MSRedeployInfo
	{
		public DateTime m_redeployStartTime;
		public DateTime m_redeployChargingEndTime;
		public DateTime m_redeployOriginalChargingEndTime;
		public int m_redeployDestSolarsystemId;
		public int m_redeployDestStationId;

		public TimeSpan GetRestTime(DateTime currTime)
		{
			// Once the original end has passed, the result is zero rather than a negative span.
			if (currTime > this.m_redeployOriginalChargingEndTime)
			{
				return TimeSpan.Zero;
			}
			return this.m_redeployOriginalChargingEndTime - currTime;
		}

		public TimeSpan GetTotalTime()
		{
			if (this.m_redeployOriginalChargingEndTime < this.m_redeployStartTime)
			{
				return TimeSpan.Zero;
			}
			return this.m_redeployOriginalChargingEndTime - this.m_redeployStartTime;
		}
	}
}

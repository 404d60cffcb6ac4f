/*
 * Keeps the flourish value and battle flag of each solar system in one star field. CopyForm syncs
 * them in place from a newer copy: it updates matching entries, adds new ones, drops missing ones,
 * then takes the version.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class StarMapGuildOccupyDynamicInfo
	{
        public StarMapGuildOccupyDynamicInfo()
        {
            m_solarSystemDynamicInfoList = new List<SolarSystemDynamicInfo>();
        }
		public int m_starFieldId;
		public List<SolarSystemDynamicInfo> m_solarSystemDynamicInfoList;
		public ushort m_version;

		public void CopyForm(StarMapGuildOccupyDynamicInfo info)
		{
			this.m_starFieldId = info.m_starFieldId;

			foreach(var sourceInfo in info.m_solarSystemDynamicInfoList)
			{
				var targetInto = GetSolarSystemDynamicInfo(sourceInfo.m_solarSystemId);

				if (targetInto == null)
				{
					targetInto = new SolarSystemDynamicInfo();
					this.m_solarSystemDynamicInfoList.Add(targetInto);
				}

				targetInto.m_solarSystemId = sourceInfo.m_solarSystemId;
				targetInto.m_flourishValue = sourceInfo.m_flourishValue;
				targetInto.m_isInGuildBattle = sourceInfo.m_isInGuildBattle;
			}

		    // Removes entries whose id the source lacks. i advances only when nothing is removed,
		    // so the element shifted into slot i is checked too. For example, ids 3,5,7 against
		    // source 3,7 drop 5.
		    for (int i = 0; i < m_solarSystemDynamicInfoList.Count;)
		    {
		        if (info.GetSolarSystemDynamicInfo(m_solarSystemDynamicInfoList[i].m_solarSystemId) == null)
		        {
		            m_solarSystemDynamicInfoList.RemoveAt(i);
		        }
		        else
		        {
		            ++i;
		        }
		    }

		    m_version = info.m_version;
		}

		/// <summary>
		/// A linear scan that returns the first entry with that id, or null. CopyForm also calls it
		/// on the source object.
		/// </summary>
		private SolarSystemDynamicInfo GetSolarSystemDynamicInfo(int solarSystemId)
		{
			foreach(var info in this.m_solarSystemDynamicInfoList)
			{
				if (info.m_solarSystemId == solarSystemId)
				{
					return info;
				}
			}

			return null;
		}

		[Serializable]
		public class SolarSystemDynamicInfo
		{
			public int m_solarSystemId;
			public int m_flourishValue;
			public bool m_isInGuildBattle;
		}
	}
}

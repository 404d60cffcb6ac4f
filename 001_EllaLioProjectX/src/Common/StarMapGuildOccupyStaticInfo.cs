/*
 * Holds one star field's occupation data: which solar systems each guild and each alliance
 * occupies, plus simple guild and alliance info lists. CopyForm syncs all four lists in place from
 * a newer copy, one after another, with the same pattern: update the entry with the same id, add
 * one if none exists, then drop entries whose id the source lacks. The version is taken last.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class StarMapGuildOccupyStaticInfo
	{
        public StarMapGuildOccupyStaticInfo()
        {
            m_guildOccupyInfoList = new List<GuildOccupySolarSystemInfo>();
            m_allianceOccupyInfoList = new List<AllianceOccupySolarSystemInfo>();
            m_guildSimpleInfoList = new List<StarMapGuildSimpleInfo>();
            m_allianceSimpleInfoList = new List<StarMapAllianceSimpleInfo>();
        }

		public int m_starFieldId;
		public List<GuildOccupySolarSystemInfo> m_guildOccupyInfoList;
		public List<AllianceOccupySolarSystemInfo> m_allianceOccupyInfoList;
		public List<StarMapGuildSimpleInfo> m_guildSimpleInfoList;
		public List<StarMapAllianceSimpleInfo> m_allianceSimpleInfoList;
		public ushort m_version;

		public void CopyForm(StarMapGuildOccupyStaticInfo info)
		{
			m_starFieldId = info.m_starFieldId;

			// GuildOccupyInfoList
			foreach(var sourceGuildOccupyInfo in info.m_guildOccupyInfoList)
			{
				// An existing entry is reused, so other references to it stay valid and see the
				// new data.
				var targetGuildOccupyInfo = GetGuildOccupySolarSystemInfo(sourceGuildOccupyInfo.m_guildId);

				if (targetGuildOccupyInfo == null)
				{
					targetGuildOccupyInfo = new GuildOccupySolarSystemInfo();
					this.m_guildOccupyInfoList.Add(targetGuildOccupyInfo);
				}
					
				// If info lists the same guild id twice, both write into one target entry and the
				// later one wins.
				targetGuildOccupyInfo.m_guildId = sourceGuildOccupyInfo.m_guildId;
				// Assigns the list reference, so the target and source entries then share one List
				// instance and a later change to either shows in both.
				targetGuildOccupyInfo.m_solarSystemIdList = sourceGuildOccupyInfo.m_solarSystemIdList;
			}
            // Removal pass: i advances only when the entry is kept, so the element moved into slot
            // i is tested next. For example, guilds 1,2,3 here and 1,3 in info remove 2 and leave
            // 1,3.
            for (int i = 0; i < m_guildOccupyInfoList.Count;)
            {
                if (info.GetGuildOccupySolarSystemInfo(m_guildOccupyInfoList[i].m_guildId) == null)
                {
                    m_guildOccupyInfoList.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            // AllianceOccupyInfoList
            foreach (var sourceAllianceOccupyInfo in info.m_allianceOccupyInfoList)
			{
				// Alliances follow the same pattern as guilds, keyed by alliance id.
				var targetAllianceOccupyInfo = GetAllianceOccupySolarSystemInfo(sourceAllianceOccupyInfo.m_allianceId);

				if (targetAllianceOccupyInfo == null)
				{
					targetAllianceOccupyInfo = new AllianceOccupySolarSystemInfo();
					this.m_allianceOccupyInfoList.Add(targetAllianceOccupyInfo);
				}

				targetAllianceOccupyInfo.m_allianceId = sourceAllianceOccupyInfo.m_allianceId;
				// As in the guild case, this shares the source's List instance rather than copying
				// the ids.
				targetAllianceOccupyInfo.m_solarSystemIdList = sourceAllianceOccupyInfo.m_solarSystemIdList;
			}
            for (int i = 0; i < m_allianceOccupyInfoList.Count;)
            {
                if (info.GetAllianceOccupySolarSystemInfo(m_allianceOccupyInfoList[i].m_allianceId) == null)
                {
                    m_allianceOccupyInfoList.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            // GuildSimpleInfoList
            foreach (var sourceGuildSimpleInfo in info.m_guildSimpleInfoList)
			{
				// Simple guild infos are filled through their own CopyForm, not field by field;
				// new entries are default-constructed and added before being filled.
				var targetGuildSimpleInfo = GetStarMapGuildSimpleInfo(sourceGuildSimpleInfo.m_guildId);

				if (targetGuildSimpleInfo == null)
				{
					targetGuildSimpleInfo = new StarMapGuildSimpleInfo();
					this.m_guildSimpleInfoList.Add(targetGuildSimpleInfo);
				}

				targetGuildSimpleInfo.CopyForm(sourceGuildSimpleInfo);
			}
            for (int i = 0; i < m_guildSimpleInfoList.Count;)
            {
                if (info.GetStarMapGuildSimpleInfo(m_guildSimpleInfoList[i].m_guildId) == null)
                {
                    m_guildSimpleInfoList.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            // AllianceSimpleInfoList
            foreach (var sourceAllianceSimpleInfo in info.m_allianceSimpleInfoList)
			{
				// Same as the simple guild infos, keyed by alliance id.
				var targetAllianceSimpleInfo = GetStarMapAllianceSimpleInfo(sourceAllianceSimpleInfo.m_allianceId);

				if (targetAllianceSimpleInfo == null)
				{
					targetAllianceSimpleInfo = new StarMapAllianceSimpleInfo();
					this.m_allianceSimpleInfoList.Add(targetAllianceSimpleInfo);
				}

				targetAllianceSimpleInfo.CopyForm(sourceAllianceSimpleInfo);
			}
            for (int i = 0; i < m_allianceSimpleInfoList.Count;)
            {
                if (info.GetStarMapAllianceSimpleInfo(m_allianceSimpleInfoList[i].m_allianceId) == null)
                {
                    m_allianceSimpleInfoList.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            m_version = info.m_version;
		}

		/// <summary>
		/// The four getters are linear scans that return the first entry with the id, or null.
		/// CopyForm calls them on both this object and info.
		/// </summary>
		private GuildOccupySolarSystemInfo GetGuildOccupySolarSystemInfo(uint guildId)
		{
			foreach (var info in this.m_guildOccupyInfoList)
			{
				if (info.m_guildId == guildId)
				{
					return info;
				}
			}

			return null;
		}

		private AllianceOccupySolarSystemInfo GetAllianceOccupySolarSystemInfo(uint allianceId)
		{
			foreach(var info in this.m_allianceOccupyInfoList)
			{
				if (info.m_allianceId == allianceId)
				{
					return info;
				}
			}

			return null;
		}

		private StarMapGuildSimpleInfo GetStarMapGuildSimpleInfo(uint guildId)
		{
			foreach (var info in this.m_guildSimpleInfoList)
			{
				if (info.m_guildId == guildId)
				{
					return info;
				}
			}

			return null;
		}

		private StarMapAllianceSimpleInfo GetStarMapAllianceSimpleInfo(uint allianceId)
		{
			foreach (var info in this.m_allianceSimpleInfoList)
			{
				if (info.m_allianceId == allianceId)
				{
					return info;
				}
			}

			return null;
		}

		[Serializable]
		public class GuildOccupySolarSystemInfo
		{
            /// <summary>
            /// The occupied solar system list starts empty, but CopyForm replaces it with the
            /// source's list.
            /// </summary>
            public GuildOccupySolarSystemInfo()
            {
                m_solarSystemIdList = new List<int>();
            }
			public uint m_guildId;
			public List<int> m_solarSystemIdList;
		}

		[Serializable]
		public class AllianceOccupySolarSystemInfo
		{
            public AllianceOccupySolarSystemInfo()
            {
                m_solarSystemIdList = new List<int>();
            }
			public uint m_allianceId;
			public List<int> m_solarSystemIdList;
		}
	}
}

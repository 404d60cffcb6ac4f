/*
 * Player, guild and alliance entries each give a string key: the user id, or the numeric id as
 * text. RankingTargetInfo wraps any of them with a score and update time and takes its key from
 * the wrapped target. RankingListInfo holds the list type, a score, the current rank and the
 * target list.
 */
using EllaLio.ConfigData;
using EllaLio.ToolUtil;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	public class RankingPlayerBasicInfo : IRankingTarget
	{
		public string m_gameUserId;
		public int m_avatarId;
		public ProfessionType m_profession;
		public int m_level;
		public string m_playerName;
		public string m_guildCodeName;
		public uint m_guildId;

		public string GetKey()
		{
			return this.m_gameUserId;
		}
	}
	public class RankingGuildBasicInfo : IRankingTarget
	{
		public RankingGuildBasicInfo()
		{
			this.m_logoInfo = new GuildLogoInfo();
		}

		public uint m_guild;
		public string m_name;
		public string m_codeName;
		public GuildLogoInfo m_logoInfo;

		public string GetKey()
		{
			return this.m_guild.ToString();
		}
	}
	public class RankingAllianceBasicInfo : IRankingTarget
	{
		public RankingAllianceBasicInfo()
		{
			this.m_logoInfo = new AllianceLogoInfo();
		}

		public uint m_allianceId;
		public string m_name;
		public AllianceLogoInfo m_logoInfo;

		public string GetKey()
		{
			return this.m_allianceId.ToString();
		}
	}
	public class RankingTargetInfo : IRankingTarget
	{
		public IRankingTarget m_target;
		public long m_updateTime;
		public int m_score;

		/// <summary>
		/// Delegates to the wrapped target, so m_target must be set first.
		/// </summary>
		public string GetKey()
		{
			return this.m_target.GetKey();
		}

		/// <summary>
		/// Comparer that puts higher scores first and, on equal scores, the earlier update time
		/// first. Example: scores 10 and 5 give -1, so x ranks ahead. Equal scores with times 100
		/// and 200 also give -1.
		/// </summary>
		public static int ExtractComparsionInternal(RankingTargetInfo x, RankingTargetInfo y)
		{
			if (x.m_score < y.m_score)
			{
				return 1;
			}
			if (x.m_score > y.m_score)
			{
				return -1;
			}
			if (x.m_updateTime > y.m_updateTime)
			{
				return 1;
			}
			if (x.m_updateTime == y.m_updateTime)
			{
				return 0;
			}
			return -1;
		}
	}
	public class RankingListInfo
	{
		public RankingListInfo()
		{
			this.m_targetList = new List<RankingTargetInfo>();
		}

		public RankingListType m_type;
		public int m_score;
		public int m_currRank;
		public List<RankingTargetInfo> m_targetList;
	}
}

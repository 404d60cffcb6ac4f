/*
 * Models an NPC captain as a fixed static part and a changing dynamic part. The static part holds
 * identity, name ids, faction, profession and personality. The dynamic part holds experience,
 * level, state flags, feats and ships. NpcCaptainInfo creates both parts and reads through them.
 * State is tested bit by bit, so several flags can hold at once. Feats sit in two lists, initial
 * and additional; lookups match on ID alone.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class NpcCaptainStaticInfo
	{
		public ulong m_instanceId;
		public int m_resId;
		public int m_lastNameId;
		public int m_firstNameId;
		public ProfessionType m_profession;
		public SubRankType m_subRank;
		public GrandFaction m_grandFaction;
		public GenderType m_gender;
		public int m_age;
		public DateTime m_birthDay;
		public ConstellationType m_constellation;
		public NpcPersonalityType m_personality;
		public int m_shipGrowthLineId;
	}
	[Serializable]
	public class NpcCaptainDynamicInfo
	{
		/// <summary>
		/// A new captain starts at level 1, Idle, with empty feat and ship lists.
		/// </summary>
		public NpcCaptainDynamicInfo()
		{
			this.m_level = 1;
			this.m_state = NpcCaptainState.Idle;
			this.m_initFeats = new List<IdLevelInfo>();
			this.m_additionFeats = new List<IdLevelInfo>();
			this.m_availableShipList = new List<NpcCaptainShipInfo>();
		}

		public long m_exp;
		public int m_level;
		public NpcCaptainState m_state;
		public List<IdLevelInfo> m_initFeats;
		public List<IdLevelInfo> m_additionFeats;
		public int m_currShipId;
		public List<NpcCaptainShipInfo> m_availableShipList;
	}
	[Serializable]
	public class NpcCaptainSimpleInfo
	{
		public ulong m_instanceId;
		public int m_lastNameId;
		public int m_firstNameId;
		public GrandFaction m_grandFaction;
		public int m_currShipId;
	}
	[Serializable]
	public class NpcCaptainSimpleDynamicInfo
	{
		public int m_level;
		public int m_currShipId;
	}
	[Serializable]
	public class NpcCaptainShipInfo
	{
		public int m_npcCaptainShipId;
		public bool m_needRepair;
	}
	[Serializable]
	public class NpcCaptainInfo
	{
		public NpcCaptainInfo()
		{
			this.m_staticInfo = new NpcCaptainStaticInfo();
			this.m_dynamicInfo = new NpcCaptainDynamicInfo();
		}

		public NpcCaptainStaticInfo m_staticInfo;
		public NpcCaptainDynamicInfo m_dynamicInfo;

		public ulong GetInstanceId()
		{
			return this.m_staticInfo.m_instanceId;
		}

		public int GetLevel()
		{
			return this.m_dynamicInfo.m_level;
		}

		public GrandFaction GetGrandFaction()
		{
			return this.m_staticInfo.m_grandFaction;
		}

		/// <summary>
		/// Masks the state with one flag and reports whether the result is greater than Idle; the
		/// station-working tests below work the same way.
		/// </summary>
		public bool IsInDelegateMission()
		{
			return (this.m_dynamicInfo.m_state & NpcCaptainState.InDelegateMission) > NpcCaptainState.Idle;
		}

		public bool IsInStationWorking()
		{
			// True if either station-working flag, tech or production, is set.
			return (this.m_dynamicInfo.m_state & (NpcCaptainState.InStationWorkingOnTech | NpcCaptainState.InStationWorkingOnProduction)) > NpcCaptainState.Idle;
		}

		public bool IsInStationWorkingOnTech()
		{
			return (this.m_dynamicInfo.m_state & NpcCaptainState.InStationWorkingOnTech) > NpcCaptainState.Idle;
		}

		public bool IsInStationWorkingOnProduction()
		{
			return (this.m_dynamicInfo.m_state & NpcCaptainState.InStationWorkingOnProduction) > NpcCaptainState.Idle;
		}

		/// <summary>
		/// Only additional feats are considered, never initial ones. The result list is allocated
		/// on the first feat that passes the caller's test. One entry is then picked uniformly with
		/// rand.Next(count), which gives an index from 0 to count-1. For example, three passing
		/// feats give index 0, 1 or 2. Returns null when none pass.
		/// </summary>
		public IdLevelInfo GetRandomLevelUpableFeats(Func<IdLevelInfo, bool> testLevelUpableFeats, Random rand)
		{
			List<IdLevelInfo> list = null;
			foreach (IdLevelInfo item in this.GetAdditionFeats())
			{
				if (!testLevelUpableFeats(item))
				{
					continue;
				}
				if (list == null)
				{
					list = new List<IdLevelInfo>();
				}
				list.Add(item);
			}
			if (list != null && list.Count != 0)
			{
				int index = rand.Next(list.Count);
				return list[index];
			}
			return null;
		}

		/// <summary>
		/// Searches initial feats first, then additional feats. It matches on ID only, so a feat at
		/// any level counts.
		/// </summary>
		public bool HasFeatsIncludeAllLevel(int featsId)
		{
			foreach (IdLevelInfo idLevelInfo in this.m_dynamicInfo.m_initFeats)
			{
				if (idLevelInfo.ID == featsId)
				{
					return true;
				}
			}
			foreach (IdLevelInfo idLevelInfo2 in this.m_dynamicInfo.m_additionFeats)
			{
				if (idLevelInfo2.ID == featsId)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the live list, so changes a caller makes show up in the captain.
		/// </summary>
		public List<IdLevelInfo> GetInitFeats()
		{
			return this.m_dynamicInfo.m_initFeats;
		}

		public void AddInitFeats(IdLevelInfo fests)
		{
			this.m_dynamicInfo.m_initFeats.Add(fests);
		}

		public void RemoveInitFeats(int featsId)
		{
			foreach (IdLevelInfo idLevelInfo in this.m_dynamicInfo.m_initFeats)
			{
				if (idLevelInfo.ID == featsId)
				{
					// The break must follow Remove immediately, because continuing a foreach over
					// a changed List throws. Only the first matching entry is removed.
					this.m_dynamicInfo.m_initFeats.Remove(idLevelInfo);
					break;
				}
			}
		}

		public List<IdLevelInfo> GetAdditionFeats()
		{
			return this.m_dynamicInfo.m_additionFeats;
		}

		public void AddAddtionFeats(IdLevelInfo fests)
		{
			this.m_dynamicInfo.m_additionFeats.Add(fests);
		}

		public void RemoveAddtionFeats(int featsId)
		{
			foreach (IdLevelInfo idLevelInfo in this.m_dynamicInfo.m_additionFeats)
			{
				if (idLevelInfo.ID == featsId)
				{
					// Same pattern as RemoveInitFeats: one removal, then stop iterating.
					this.m_dynamicInfo.m_additionFeats.Remove(idLevelInfo);
					break;
				}
			}
		}
	}
}

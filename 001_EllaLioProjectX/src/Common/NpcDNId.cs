/*
 * Describes NPC dialog options and dialogs, and NpcDNId, which locates an NPC by solar system,
 * space station and NPC id plus a global-link flag. Two comparisons are offered: a general one and
 * a looser one for quests.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	public class NpcDialogOptInfo
	{
		public NpcDialogOptType OptType;
		public int P1;
		public int P2;
		public int P3;
	}
	public class NpcDialogInfo
	{
		public NpcDialogInfo()
		{
			this.OptList = new List<NpcDialogOptInfo>();
		}

		public int DialogId;
		public List<NpcDialogOptInfo> OptList;
		public NpcDNId ReplaceNpc;
		public List<FormatStringParamInfo> FormatStrParamList;
	}
	public class NpcDNId
	{
		public NpcDNId(int npcDNIdSolarSystemId, int npcDNIdSpaceStationId, int npcDNIdNpcId, bool isGlobalLink = false)
		{
			this.SolarSystemId = npcDNIdSolarSystemId;
			this.SpaceStationId = npcDNIdSpaceStationId;
			this.NpcId = npcDNIdNpcId;
			this.IsGlobalLink = isGlobalLink;
		}

		/// <summary>
		/// An empty id, all fields zero, for a caller to fill in.
		/// </summary>
		public NpcDNId()
		{
		}

		public NpcDNId(int npcDNIdNpcId)
		{
			this.SolarSystemId = 0;
			this.SpaceStationId = 0;
			this.NpcId = npcDNIdNpcId;
			this.IsGlobalLink = false;
		}

		/// <summary>
		/// Null on either side gives false. When both solar system ids are 0, only NpcId is
		/// compared; otherwise all four fields must match. Example: (0,5,7) and (0,9,7) are equal,
		/// but (1,5,7) and (1,9,7) are not.
		/// </summary>
		public static bool Equals(NpcDNId id1, NpcDNId id2)
		{
			if (id1 == null || id2 == null)
			{
				return false;
			}
			if (id1.SolarSystemId == 0 && id2.SolarSystemId == 0)
			{
				if (id1.NpcId != id2.NpcId)
				{
					return false;
				}
			}
			else if (id1.SolarSystemId != id2.SolarSystemId || id1.SpaceStationId != id2.SpaceStationId || id1.NpcId != id2.NpcId || id1.IsGlobalLink != id2.IsGlobalLink)
			{
				return false;
			}
			return true;
		}

		public static bool EqualsForQuest(NpcDNId id1, NpcDNId id2)
		{
			if (id1 == null || id2 == null)
			{
				return false;
			}
			// When exactly one side is a global link, equal NpcIds are enough; otherwise it falls
			// back to Equals.
			if (id1.IsGlobalLink && !id2.IsGlobalLink || !id1.IsGlobalLink && id2.IsGlobalLink)
			{
				if (id1.NpcId == id2.NpcId)
				{
					return true;
				}
			}
			return NpcDNId.Equals(id1, id2);
		}

		public int SolarSystemId;
		public int SpaceStationId;
		public int NpcId;
		public bool IsGlobalLink;
	}
}

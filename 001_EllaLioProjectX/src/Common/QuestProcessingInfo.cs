/*
 * Serializable quest records. One holds a quest environment's instance and type. One holds a quest
 * in progress with its acceptance time, completion parameters, failure flag, scene location and
 * reward multipliers. The last holds a quest waiting to be accepted, which may come from a
 * cancelled quest.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class QuestEnvirmentInfo
	{
		public int m_envInstanceId;
		public int m_envTypeId;
	}
	[Serializable]
	public class QuestProcessingInfo
	{
		public int m_questId;
		public int m_level;
		public int m_instanceId;
		public int m_questFactionId;
		public DateTime m_acceptTime;
		public bool m_completedWaitConfirm;
		public List<int> m_completeCondParamList;
		public bool m_isFail;
		public int m_sceneSolarSystemId;
		public Vector3D m_sceneLocation;
		public float m_rewardBonusMulti;
		public QuestSrcType m_questSrcType;
		public int m_currQuestPoolCount;
		public float m_guildRewardBonusMulti;
		public uint m_sceneInstanceId;
		public int m_sceneId;
	}
	[Serializable]
	public class QuestWaitForAcceptInfo
	{
		public int m_questId;
		public int m_factionId;
		public int m_level;
		public bool m_fromCancelQuest;
		public int m_sceneSolarSystemId;
	}
}

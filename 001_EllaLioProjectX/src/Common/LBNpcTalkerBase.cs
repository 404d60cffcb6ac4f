using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An NPC the player can talk to in a space station (or a global NPC reachable from every
    /// station). It knows its config, where it stands, and asks the quest logic block whether it
    /// has quests to hand out or to take back.
    /// </summary>
    public abstract class LBNpcTalkerBase
    {
        protected ConfigDataNpcTalkerInfo m_confInfo;
        protected bool m_isGlobalNpc;
        protected int m_solarSystemId;
        protected int m_stationId;
        protected ILBPlayerContext m_lbPlayerCtx;

        protected LBNpcTalkerBase(ConfigDataNpcTalkerInfo npcTalkerInfo, bool isGlobalNpc, int solarSystemId, int stationId, ILBPlayerContext lbPlayerCtx)
        {
            m_confInfo = npcTalkerInfo;
            m_isGlobalNpc = isGlobalNpc;
            m_solarSystemId = solarSystemId;
            m_stationId = stationId;
            m_lbPlayerCtx = lbPlayerCtx;
        }

        public ConfigDataNpcTalkerInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public int GetNpcTalkerId()
        {
            return m_confInfo.ID;
        }

        public string GetName()
        {
            return m_confInfo.Name;
        }

        public NpcFunctionType GetNpcFunctionType()
        {
            return m_confInfo.FunctionType;
        }

        public bool IsStatic()
        {
            return m_confInfo.IsStatic;
        }

        /// <summary>
        /// Every talker is shown unless a subclass decides otherwise.
        /// </summary>
        public virtual bool IsVisible()
        {
            return true;
        }

        /// <summary>
        /// Where this NPC stands, as quests name their NPCs.
        /// </summary>
        /// <summary>
        /// The faction the NPC serves: the faction of the space station it stands in; 0 for an NPC
        /// outside any known station.
        /// </summary>
        public int GetFactionId()
        {
            GDBSolarSystemInfo solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(m_solarSystemId);
            if (solarSystemInfo == null)
            {
                return 0;
            }
            GDBSpaceStationInfo stationInfo = ConfigDataHelper.GDBDataLoader.GetGDBSpaceStationInfo(solarSystemInfo, m_stationId);
            return stationInfo == null ? 0 : stationInfo.FactionId;
        }

        public NpcDNId GetNpcDNId()
        {
            return new NpcDNId(m_solarSystemId, m_stationId, m_confInfo.ID, m_isGlobalNpc);
        }

        /// <summary>
        /// Whether a quest in progress is to be handed in to this NPC.
        /// </summary>
        public bool HasQuest2Complete()
        {
            return m_lbPlayerCtx.GetLBQuest().HasQuest2CompleteWithNpc(GetNpcDNId());
        }

        /// <summary>
        /// Whether one of the quests this NPC offers can be accepted now.
        /// </summary>
        public bool HasQuest2Accept()
        {
            LogicBlockQuestBase lbQuest = m_lbPlayerCtx.GetLBQuest();
            NpcDNId npcDNId = GetNpcDNId();
            foreach (int questId in m_confInfo.AcceptableQuestIdList)
            {
                if (lbQuest.IsQuestAcceptableWithNpc(questId, npcDNId))
                {
                    return true;
                }
            }
            return false;
        }
    }
}

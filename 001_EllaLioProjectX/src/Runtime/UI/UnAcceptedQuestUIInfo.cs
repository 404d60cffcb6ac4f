using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A quest the player may accept but has not: its config, the faction and solar system that
    /// offer it and its level. Two infos are equal (==) when they name the same offer.
    /// </summary>
    public class UnAcceptedQuestUIInfo
    {
        /// <summary>
        /// An offer waiting in the player's accept list.
        /// </summary>
        public UnAcceptedQuestUIInfo(QuestWaitForAcceptInfo waitInfo)
            : this(waitInfo.m_questId, null, waitInfo.m_level)
        {
            FactionId = waitInfo.m_factionId;
            SceneSolarSystemId = waitInfo.m_sceneSolarSystemId;
        }

        /// <summary>
        /// A quest known by its config id; configInfo null looks the config up.
        /// </summary>
        public UnAcceptedQuestUIInfo(int configId, ConfigDataQuestInfo configInfo, int level = 0)
        {
            ConfigId = configId;
            ConfigInfo = configInfo;
            if (ConfigInfo == null && ConfigDataHelper.ConfigDataLoader != null)
            {
                ConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(configId);
            }
            Level = level;
        }

        public int ConfigId { get; private set; }

        public ConfigDataQuestInfo ConfigInfo { get; private set; }

        public int FactionId { get; private set; }

        public int SceneSolarSystemId { get; private set; }

        public int Level { get; private set; }

        public QuestType QuestType
        {
            get { return ConfigInfo == null ? default(QuestType) : ConfigInfo.QuestType; }
        }

        public static bool operator ==(UnAcceptedQuestUIInfo a, UnAcceptedQuestUIInfo b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.ConfigId == b.ConfigId
                && a.FactionId == b.FactionId
                && a.SceneSolarSystemId == b.SceneSolarSystemId
                && a.Level == b.Level;
        }

        public static bool operator !=(UnAcceptedQuestUIInfo a, UnAcceptedQuestUIInfo b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as UnAcceptedQuestUIInfo;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = ConfigId;
                hash = hash * 31 + FactionId;
                hash = hash * 31 + SceneSolarSystemId;
                hash = hash * 31 + Level;
                return hash;
            }
        }
    }
}

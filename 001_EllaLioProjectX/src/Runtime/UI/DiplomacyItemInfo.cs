/*
 * Holds one diplomacy list entry: a title flag, an item type, a diplomacy state, and at most one
 * payload chosen by the type. The constructor takes the payload as object and stores it in the
 * player, alliance or guild field that matches the item type. The other two fields stay at their
 * defaults.
 */
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacyItemInfo 
    {
        private bool m_showTitle;
        private DiplomacyItemType m_diplomacyItemType;
        private DiplomacyState m_diplomacyState;
        private PlayerSimplestInfo m_playerSimplestInfo;
        private GuildSimplestInfo m_guildSimplestInfo;
        private AllianceBasicInfo m_allianceBasicInfo;

        public DiplomacyItemInfo(
            bool showTitle, 
            DiplomacyItemType itemType, 
            DiplomacyState diplomacyState, 
            object obj)
        {
            m_showTitle = showTitle;
            m_diplomacyItemType = itemType;
            m_diplomacyState = diplomacyState;
            // obj must match itemType or the cast throws; an itemType outside these three cases
            // stores no payload at all.
            switch (itemType)
            {
                case DiplomacyItemType.Player:
                    m_playerSimplestInfo = (PlayerSimplestInfo) obj;
                    break;
                case DiplomacyItemType.Alliance:
                    m_allianceBasicInfo = (AllianceBasicInfo) obj;
                    break;
                case DiplomacyItemType.Guild:
                    m_guildSimplestInfo = (GuildSimplestInfo) obj;
                    break;
            }
        }

        public bool ShowTitle
        {
            get { return m_showTitle; }
            set { m_showTitle = value; }
        }

        /// <summary>
        /// Read-only, so the type cannot drift away from whichever payload field was filled;
        /// ShowTitle and DiplomacyState stay settable.
        /// </summary>
        public DiplomacyItemType DiplomacyItemType
        {
            get { return m_diplomacyItemType; }
        }
        
        public DiplomacyState DiplomacyState
        {
            get { return m_diplomacyState; }
            set { m_diplomacyState = value; }
        }
        
        public PlayerSimplestInfo PlayerSimplestInfo
        {
            get { return m_playerSimplestInfo; }
        }

        public GuildSimplestInfo GuildSimplestInfo
        {
            get { return m_guildSimplestInfo; }
        }

        public AllianceBasicInfo AllianceBasicInfo
        {
            get { return m_allianceBasicInfo; }
        }
    }
}

using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// What the screens read of the player context: the client logic blocks under the names they
    /// call them by, where the player is (the solar system, the last one, the station), and the
    /// few states the context keeps for them.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Lit when a team invite comes in; the menu panel puts it out once the team button is
        /// clicked.
        /// </summary>
        public bool m_showTeamRedPoint;

        private int m_lastSolarSystemId;
        private ClientSpaceStationContext m_currSpaceStationContext;

        /// <summary>
        /// The player context the game manager runs, or null before login.
        /// </summary>
        public static ProjectXPlayerContext Instance
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        public string GetPlayerName()
        {
            return m_playerName;
        }

        /// <summary>
        /// The client copy of the solar system the ship is in; null while the player is docked.
        /// </summary>
        public ClientSolarSystem CurrClientSolarSystem
        {
            get { return m_clientSolarSystem; }
        }

        /// <summary>
        /// The station the player is docked in; null while the player is in space.
        /// </summary>
        public ClientSpaceStationContext CurrClentSpaceStationContext
        {
            get { return m_currSpaceStationContext; }
        }

        /// <summary>
        /// The solar system the ship was in before it came into the current one; 0 until it has
        /// changed solar system once.
        /// </summary>
        public int LastSolarSystemId
        {
            get { return m_lastSolarSystemId; }
        }

        public bool IsBlockNetworkClient()
        {
            return m_isNetworkClientBlocked;
        }

        /// <summary>
        /// Commands sent in space are throttled by the configured operation CD (milliseconds):
        /// true, and the CD starts again, when the last command is far enough back; false while
        /// the CD runs, with a tip when showTip is set.
        /// </summary>
        public bool CheckOprationTimeInSpace(bool showTip)
        {
            DateTime now = DateTime.Now;
            if (now < m_solarSystemNextOperationTime)
            {
                if (showTip)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_RefreshTooFrequently);
                }
                return false;
            }
            ConfigDataConfigableConst cdConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_OperationCDTimeInSpace);
            int cdMs = cdConf != null ? cdConf.Value : 0;
            m_solarSystemNextOperationTime = now.AddMilliseconds(cdMs);
            return true;
        }

        public LogicBlockSailReportClient GetLBSailReport()
        {
            return m_lbSailReport;
        }

        public LogicBlockUserSettingClient GetLBUserSetting()
        {
            return m_lbUserSetting;
        }

        public LogicBlockClientSdkInterface GetLBSdkInterface()
        {
            return m_lbSdkInterface;
        }

        public LogicBlockSolarSystemInfoClient GetLBSolarSystemInfo()
        {
            return m_lbSolarSystemInfoClient;
        }

        public LogicBlockRedPointClient GetLBRedPoint()
        {
            return m_lbRedPoint;
        }

        public LogicBlockPlayerInfoCacheClient GetLBPlayerInfoCache()
        {
            return m_lbPlayersInfoCache;
        }

        public LogicBlockStarMapInfoClient GetLBStarMapInfo()
        {
            return m_lbStarMapInfo;
        }

        public LogicBlockRankingListClient GetLBRankingList()
        {
            return m_lbRankingListClient;
        }

        /// <summary>
        /// The channel's messages the player has not read, leaving out the player's own.
        /// </summary>
        public int GetUnReadChatMsgCnt(ChatChannel channel)
        {
            int count = 0;
            foreach (ChatInfo chatInfo in m_lbChatClient.GetChatInfoList(channel))
            {
                if (!chatInfo.m_isRead && (chatInfo.m_playerInfo == null || chatInfo.m_playerInfo.m_name != m_playerName))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The player has read the channel up to its last message.
        /// </summary>
        public void UpdateChatSeqValue(ChatChannel channel)
        {
            foreach (ChatInfo chatInfo in m_lbChatClient.GetChatInfoList(channel))
            {
                chatInfo.m_isRead = true;
            }
        }

        public void UpdateAllChatSeqValue()
        {
            foreach (ChatChannel channel in Enum.GetValues(typeof(ChatChannel)))
            {
                UpdateChatSeqValue(channel);
            }
        }

        /// <summary>
        /// Drops the recommend marks of items the item store no longer holds, and saves the marks
        /// when they changed.
        /// </summary>
        public void RefreshItemStoreRecommendMarkInfo()
        {
            var markInfos = m_dsItemStoreRecommendMarkInfo.GetStoreItemRecommendMarkInfos();
            for (int i = markInfos.Count - 1; i >= 0; i--)
            {
                StoreItemRecommendMarkInfo markInfo = markInfos[i];
                if (m_lbItemStore.GetMSStoreItemCountById(markInfo.m_itemType, markInfo.m_configId) == 0)
                {
                    m_dsItemStoreRecommendMarkInfo.RemoveStoreItemRecommendMarkInfo(markInfo);
                }
            }
            FlushDataSection(typeof(DataSectionItemStoreRecommendMarkInfo).Name, m_dsItemStoreRecommendMarkInfo);
        }

        /// <summary>
        /// Keeps the solar system the ship leaves when it comes into another one.
        /// </summary>
        private void UpdateLastSolarSystemId(int enterSolarSystemId)
        {
            int currSolarSystemId = m_lbCharacter.GetSolarSystemId();
            if (currSolarSystemId > 0 && currSolarSystemId != enterSolarSystemId)
            {
                m_lastSolarSystemId = currSolarSystemId;
            }
        }

        /// <summary>
        /// The player is docked: the station logic block takes the station and the context keeps
        /// its resources for the station's screens.
        /// </summary>
        private void EnterSpaceStationContext(int spaceStationId)
        {
            // The station block finds the station in the character's current solar system, which
            // the character block holds from the system id of its space data section.
            GDBSolarSystemInfo solarSystemInfo = CurrSolarSystemInfo;
            m_lbCharacter.SetGDBSolarSystemInfo(solarSystemInfo);
            m_lbStationContext.OnEnterStation(spaceStationId);
            GDBSpaceStationInfo gdbStationInfo = GDBDataLoader.GetGDBSpaceStationInfo(solarSystemInfo, spaceStationId);
            ConfigDataSpaceStationResInfo resInfo = gdbStationInfo != null
                ? ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceStationResInfo(gdbStationInfo.ResId)
                : null;
            m_currSpaceStationContext = new ClientSpaceStationContext(spaceStationId, resInfo);
        }
    }
}

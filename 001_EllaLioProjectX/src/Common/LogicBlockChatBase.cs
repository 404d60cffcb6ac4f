/*
 * Gates chat messages per channel, checking a minimum interval since the last send, the player's
 * ban state, and channel-specific membership or item requirements. Each Check method returns false
 * with the first failing error code; ban state is read from and written to the chat data
 * container.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockChatBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected LogicBlockItemStoreBase m_lbItemStore;

        /// <summary>
        /// Last send time per channel. These start at DateTime.MinValue so the first message is
        /// never throttled; this class only reads them.
        /// </summary>
        protected DateTime m_localLastSendTime;
        protected DateTime m_solarSystemLastSendTime;
        protected DateTime m_teamLastSendTime;
        protected DateTime m_wisperLastSendTime;
        protected DateTime m_starFieldSendTime;
        protected DateTime m_guildSendTime;
        protected DateTime m_allianceSendTime;

        protected int m_starfieldChatPropId;
        protected IChatDataContainer m_dc;

        public LogicBlockChatBase()
        {
            m_localLastSendTime = DateTime.MinValue;
            m_solarSystemLastSendTime = DateTime.MinValue;
            m_teamLastSendTime = DateTime.MinValue;
            m_wisperLastSendTime = DateTime.MinValue;
            m_starFieldSendTime = DateTime.MinValue;
            m_guildSendTime = DateTime.MinValue;
            m_allianceSendTime = DateTime.MinValue;
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_lbItemStore = lbPlayerCtx.GetLBItemStore();
            m_dc = lbPlayerCtx.GetChatDC();

            m_starfieldChatPropId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_StarFieldChatPropId).Value;

            return true;
        }

        /// <summary>
        /// Passes the current server time so the data container can compare it with the ban end.
        /// </summary>
        public bool IsBanned()
        {
            return m_dc.IsBanned(m_lbPlayerCtx.GetCurrServerTime());
        }

        public DateTime GetBannedTime()
        {
            return m_dc.GetBannedTime();
        }

        /// <summary>
        /// Stores the ban end time and reason in the data container.
        /// </summary>
        public void Ban(DateTime bannedTime, string bannedReason)
        {
            m_dc.Ban(bannedTime, bannedReason);
        }

        public bool CheckChatInLocalChannel(out int errCode)
        {
            errCode = 0;

            // One-second cooldown: with the last send at 12:00:00, a message at 12:00:00.5 is
            // under 12:00:01 and gets -1401. Throttling is checked before the ban.
            if (m_lbPlayerCtx.GetCurrServerTime() < m_localLastSendTime.AddSeconds(1))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }

        public bool CheckChatInSolarSystemChannel(out int errCode)
        {
            errCode = 0;

            if (m_lbPlayerCtx.GetCurrServerTime() < m_solarSystemLastSendTime.AddSeconds(1))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }

        public bool CheckChatInTeamChannel(out int errCode)
        {
            errCode = 0;

            if (m_lbPlayerCtx.GetCurrServerTime() < m_teamLastSendTime.AddSeconds(1))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }

        public bool CheckChatInWisperChannel(out int errCode)
        {
            errCode = 0;

            if (m_lbPlayerCtx.GetCurrServerTime() < m_wisperLastSendTime.AddSeconds(1))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike the other channels, the ban is checked first. A character level of at least 10, a
        /// 30-second cooldown and an owned item follow.
        /// </summary>
        public bool CheckChatInStarFieldChannel(out int errCode)
        {
            errCode = 0;

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            if (m_lbPlayerCtx.GetLBCharacter().GetLevel() < 10)
            {
                errCode = -1400;
                return false;
            }

            if (m_lbPlayerCtx.GetCurrServerTime() < m_starFieldSendTime.AddSeconds(30))
            {
                errCode = -1401;
                return false;
            }

            // The required item id is read from config on each call, and only normal store items
            // are counted.
            int requiredStarfieldChatPropId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_StarFieldChatPropId).Value;

            int requireStarfieldChatPropCount = m_lbItemStore.GetMSStoreItemCountById(
                StoreItemType.StoreItemType_Normal, requiredStarfieldChatPropId);

            // Holding one or more of the item passes; nothing is consumed here.
            if (requireStarfieldChatPropCount == 0)
            {
                errCode = -1403;
                return false;
            }

            return true;
        }

        public bool CheckChatInGuildChannel(out int errCode)
        {
            errCode = 0;

            // A guild id of 0 rejects with -1407 before the two-second cooldown and the ban are
            // checked.
            if (m_lbPlayerCtx.GetLBGuild().GetGuildId() == 0)
            {
                errCode = -1407;
                return false;
            }

            if (m_lbPlayerCtx.GetCurrServerTime() < m_guildSendTime.AddSeconds(2))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }

        public bool CheckChatInAllianceChannel(out int errCode)
        {
            errCode = 0;

            // An alliance id of 0 rejects with -2622, in the same order as the guild check.
            if (m_lbPlayerCtx.GetLBGuild().GetAllianceId() == 0)
            {
                errCode = -2622;
                return false;
            }

            if (m_lbPlayerCtx.GetCurrServerTime() < m_allianceSendTime.AddSeconds(2))
            {
                errCode = -1401;
                return false;
            }

            if (IsBanned())
            {
                errCode = -1410;
                return false;
            }

            return true;
        }
    }
}

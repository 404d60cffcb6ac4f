/*
 * Holds a fixed snapshot of another player's user id, name, level, avatar id and profession so it
 * can serve as an IPlayerInfoProvider. Most interface members are explicit implementations that
 * return the stored values. The team id is looked up from the space context on each call. Session
 * id, grand faction and gender throw NotSupportedException. The customized-parameter and
 * wormhole-entry methods return fixed defaults: null, 0 or false.
 */
using System.Collections.Generic;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class ClientOtherPlayerInfo : IPlayerInfoProvider
    {
        protected string m_playerGameUserId;
        protected string m_playerName;
        protected int m_playerLevel;
        protected int m_avartarId;
        protected ProfessionType m_profession;
        /// <summary>
        /// Used only to resolve the player's team id by game user id.
        /// </summary>
        private ILBSpaceContext m_spaceContext;

        public ClientOtherPlayerInfo(string playerGameUserId, string playerName, int playerLevel, int avartarId, ProfessionType profession, ILBSpaceContext spaceContext)
        {
            m_playerGameUserId = playerGameUserId;
            m_playerName = playerName;
            m_playerLevel = playerLevel;
            m_avartarId = avartarId;
            m_profession = profession;
            m_spaceContext = spaceContext;
        }

        string IPlayerInfoProvider.GetPlayerGameUserId()
        {
            return m_playerGameUserId;
        }

        string IPlayerInfoProvider.GetPlayerName()
        {
            return m_playerName;
        }

        int IPlayerInfoProvider.GetPlayerLevel()
        {
            return m_playerLevel;
        }

        /// <summary>
        /// This provider carries no session, so asking for one always throws. Callers must avoid
        /// this member, just as they must avoid grand faction and gender.
        /// </summary>
        ulong IPlayerInfoProvider.GetSessionId()
        {
            throw new System.NotSupportedException();
        }

        uint IPlayerInfoProvider.GetTeamInstanceId()
        {
            // Not cached: each call asks the space context, so the result follows any change in
            // team assignment there.
            return m_spaceContext.GetPlayerTeamIdByGameUserId(m_playerGameUserId);
        }

        int IPlayerInfoProvider.GetPlayerAvatarId()
        {
            return m_avartarId;
        }

        ProfessionType IPlayerInfoProvider.GetPlayerProfession()
        {
            return m_profession;
        }

        GrandFaction IPlayerInfoProvider.GetGrandFaction()
        {
            throw new System.NotSupportedException();
        }

        GenderType IPlayerInfoProvider.GetGenderType()
        {
            throw new System.NotSupportedException();
        }

        public List<CustomizedParameterInfo> GetCustomizedParameterList()
        {
            // Returns null, not an empty list, so code that iterates the result must check for
            // null first.
            return null;
        }

        public int GetCustomizedParameterValueAsInt(CustomizedParameter parameterId)
        {
            // Every customized parameter reads as 0, false or null, whatever parameterId is
            // passed.
            return 0;
        }

        public string GetCustomizedParameterValueAsString(CustomizedParameter parameterId)
        {
            return null;
        }

        public bool GetCustomizedParameterValueAsBool(CustomizedParameter parameterId)
        {
            return false;
        }

        public int GetExtraDailyWormholeEntryCount()
        {
            // Another player is always reported as having no extra daily wormhole entries.
            return 0;
        }
    }
}

/*
 * Base class for a player ship's component that answers player-identity queries by forwarding each
 * IPlayerInfoProvider call to a provider supplied at Initialize, along with the owning ship. The
 * identity getters are explicit implementations, so callers reach them only through an
 * IPlayerInfoProvider reference, while the customized-parameter getters are public on the class.
 * Initialize must run before any query, because every getter calls straight through to the stored
 * provider.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LogicBlockShipCompPlayerInfoBase : ILogicBlockShipCompPlayerInfo, IPlayerInfoProvider
    {
        protected ILBInSpacePlayerShip m_ownerShip;

        protected IPlayerInfoProvider m_playerInfoProvider;

        protected LogicBlockShipCompPlayerInfoBase()
        {
        }

        /// <summary>
        /// Both arguments are stored exactly as given, with no checks, and the method always
        /// returns true.
        /// </summary>
        public bool Initialize(ILBInSpacePlayerShip owner, IPlayerInfoProvider playerInfoProvider)
        {
            m_ownerShip = owner;
            m_playerInfoProvider = playerInfoProvider;

            return true;
        }


        public bool PostInitialize()
        {
            return true;
        }

        #region IPlayerInfoProvider

        /// <summary>
        /// This and the following eight getters are explicit implementations, so code holding the
        /// concrete type must cast to IPlayerInfoProvider to call them.
        /// </summary>
        ulong IPlayerInfoProvider.GetSessionId()
        {
            return m_playerInfoProvider.GetSessionId();
        }

        string IPlayerInfoProvider.GetPlayerGameUserId()
        {
            return m_playerInfoProvider.GetPlayerGameUserId();
        }

        string IPlayerInfoProvider.GetPlayerName()
        {
            return m_playerInfoProvider.GetPlayerName();
        }

        int IPlayerInfoProvider.GetPlayerLevel()
        {
            return m_playerInfoProvider.GetPlayerLevel();
        }

        uint IPlayerInfoProvider.GetTeamInstanceId()
        {
            return m_playerInfoProvider.GetTeamInstanceId();
        }

        int IPlayerInfoProvider.GetPlayerAvatarId()
        {
            return m_playerInfoProvider.GetPlayerAvatarId();
        }

        ProfessionType IPlayerInfoProvider.GetPlayerProfession()
        {
            return m_playerInfoProvider.GetPlayerProfession();
        }

        GrandFaction IPlayerInfoProvider.GetGrandFaction()
        {
            return m_playerInfoProvider.GetGrandFaction();
        }

        GenderType IPlayerInfoProvider.GetGenderType()
        {
            return m_playerInfoProvider.GetGenderType();
        }

        /// <summary>
        /// Unlike the getters above, these four are public on the class itself, and each returns
        /// the provider's result unchanged.
        /// </summary>
        public List<CustomizedParameterInfo> GetCustomizedParameterList()
        {
            return m_playerInfoProvider.GetCustomizedParameterList();
        }

        public int GetCustomizedParameterValueAsInt(CustomizedParameter parameterId)
        {
            return m_playerInfoProvider.GetCustomizedParameterValueAsInt(parameterId);
        }

        public string GetCustomizedParameterValueAsString(CustomizedParameter parameterId)
        {
            return m_playerInfoProvider.GetCustomizedParameterValueAsString(parameterId);
        }

        public bool GetCustomizedParameterValueAsBool(CustomizedParameter parameterId)
        {
            return m_playerInfoProvider.GetCustomizedParameterValueAsBool(parameterId);
        }

        #endregion
    }
}

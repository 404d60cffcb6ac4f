using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal that leads to another player (or to an NPC posing as one, for an NPC invasion)
    /// in a dynamic scene. The signal it grew out of, if any, gives its config; the quest of the
    /// dynamic scene, if any, decides which ships may go.
    /// </summary>
    public class LBPVPSignal : LBSignalBase
    {
        protected PVPSignalInfo m_readOnlyPVPInfo;

        public LBPVPSignal(PVPSignalInfo info)
            : base(CreateSignalInfo(info))
        {
            m_readOnlyPVPInfo = info;
        }

        /// <summary>
        /// The plain signal view of a PVP signal: its own instance, type, place and expiry, with
        /// the config of the signal it came from.
        /// </summary>
        private static SignalInfo CreateSignalInfo(PVPSignalInfo info)
        {
            SignalInfo signalInfo = new SignalInfo
            {
                m_type = info.m_type,
                m_instanceId = info.m_instanceId,
                m_configId = info.m_sourceSignal != null ? info.m_sourceSignal.m_configId : 0,
                m_solarSystemId = info.m_solarSystemId,
                m_location = info.m_location,
                m_expiryTime = info.m_expiryTime
            };
            if (info.m_sourceSignal != null)
            {
                signalInfo.m_params.AddRange(info.m_sourceSignal.m_params);
            }
            return signalInfo;
        }

        public PVPSignalInfo GetPVPSignalInfo()
        {
            return m_readOnlyPVPInfo;
        }

        public uint GetDynamicSceneInstanceId()
        {
            return m_readOnlyPVPInfo.m_dynamicSceneInstanceId;
        }

        /// <summary>
        /// The hired captain ships defending the signal.
        /// </summary>
        public List<int> GetPVPSignalShipList()
        {
            return m_readOnlyPVPInfo.m_captainShipList;
        }

        public bool IsRealPlayer()
        {
            return m_readOnlyPVPInfo.m_npcInvadeInfo == null;
        }

        private FakeNpcInfo GetFakeNpcInfo()
        {
            return m_readOnlyPVPInfo.m_npcInvadeInfo != null ? m_readOnlyPVPInfo.m_npcInvadeInfo.m_fakeNpcInfo : null;
        }

        public string GetSrcSignalPlayerUserId()
        {
            PlayerSimpleInfo playerInfo = m_readOnlyPVPInfo.m_srcPlayerInfo;
            return IsRealPlayer() && playerInfo != null ? playerInfo.m_playerGameUserId : string.Empty;
        }

        public uint GetSrcSignalPlayerGuildId()
        {
            PlayerSimpleInfo playerInfo = m_readOnlyPVPInfo.m_srcPlayerInfo;
            return IsRealPlayer() && playerInfo != null ? playerInfo.m_guildId : 0;
        }

        public uint GetSrcSignalPlayerAllianceId()
        {
            PlayerSimpleInfo playerInfo = m_readOnlyPVPInfo.m_srcPlayerInfo;
            return IsRealPlayer() && playerInfo != null ? playerInfo.m_allianceId : 0;
        }

        public int GetSrcSignalPlayerAvartarId()
        {
            FakeNpcInfo fakeNpcInfo = GetFakeNpcInfo();
            if (fakeNpcInfo != null)
            {
                return fakeNpcInfo.m_avatarId;
            }
            return m_readOnlyPVPInfo.m_srcPlayerInfo != null ? m_readOnlyPVPInfo.m_srcPlayerInfo.m_avatarId : 0;
        }

        public ProfessionType GetSrcSignalPlayerProfession()
        {
            FakeNpcInfo fakeNpcInfo = GetFakeNpcInfo();
            if (fakeNpcInfo != null)
            {
                return fakeNpcInfo.m_profession;
            }
            return m_readOnlyPVPInfo.m_srcPlayerInfo != null ? m_readOnlyPVPInfo.m_srcPlayerInfo.m_profession : default(ProfessionType);
        }

        public int GetSrcSignalPlayerLevel()
        {
            FakeNpcInfo fakeNpcInfo = GetFakeNpcInfo();
            if (fakeNpcInfo != null)
            {
                return fakeNpcInfo.m_level;
            }
            return m_readOnlyPVPInfo.m_srcPlayerInfo != null ? m_readOnlyPVPInfo.m_srcPlayerInfo.m_level : 0;
        }

        /// <summary>
        /// A fake NPC's name is made from its name ids the way NPC captains' names are.
        /// </summary>
        public string GetSrcSignalPlayerName()
        {
            FakeNpcInfo fakeNpcInfo = GetFakeNpcInfo();
            if (fakeNpcInfo != null)
            {
                return CommonLogicUtil.GetNpcNameByNameId(fakeNpcInfo.m_firstNameId, fakeNpcInfo.m_lastNameId, fakeNpcInfo.m_grandFaction);
            }
            return m_readOnlyPVPInfo.m_srcPlayerInfo != null ? m_readOnlyPVPInfo.m_srcPlayerInfo.m_playerName : string.Empty;
        }

        /// <summary>
        /// The guild name a fake NPC shows, from the string table row its guild name id names;
        /// empty for real players and NPCs without a guild.
        /// </summary>
        public string GetNpcInvadeGuildName()
        {
            FakeNpcInfo fakeNpcInfo = GetFakeNpcInfo();
            if (fakeNpcInfo == null || fakeNpcInfo.m_guildNameId == 0)
            {
                return string.Empty;
            }
            ConfigDataStringTable stringTable = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(fakeNpcInfo.m_guildNameId);
            return stringTable != null ? ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(stringTable.ValueStrKey) : string.Empty;
        }

        /// <summary>
        /// Ship types allowed in: the limit of the dynamic scene's quest when there is one,
        /// otherwise that of the signal config.
        /// </summary>
        public List<ShipType> GetValidShipTypeList()
        {
            ConfigDataQuestInfo questInfo = GetRelativeQuestInfo();
            if (questInfo != null)
            {
                return questInfo.ShipTypeLimit;
            }
            return m_confInfo != null ? m_confInfo.ShipTypeLimit : null;
        }

        public List<GrandFaction> GetValidShipGrandFactionList()
        {
            ConfigDataQuestInfo questInfo = GetRelativeQuestInfo();
            return questInfo != null ? questInfo.GrandFactionLimit : null;
        }

        private ConfigDataQuestInfo GetRelativeQuestInfo()
        {
            int questId = m_readOnlyPVPInfo.m_dynamicSceneRelativeQuestId;
            return questId != 0 ? ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId) : null;
        }
    }
}

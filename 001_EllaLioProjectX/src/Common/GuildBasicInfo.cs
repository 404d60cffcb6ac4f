/*
 * Serializable, all-public record of one guild's descriptive, alliance, leadership, scheduling and
 * status data, identified by m_guildId. It holds no logic beyond its constructor.
 */
using System;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildBasicInfo
    {
        public uint m_guildId;
        public string m_name;
        public string m_codeName;
        public GuildAllianceLanguageType m_languageType;
        public GuildJoinPolicy m_joinPllicy;
        public GuildLogoInfo m_logoInfo;
        public uint m_allianceId;
        public string m_allianceName;
        public AllianceLogoInfo m_allianceLogo;
        public string m_guildLeader;
        public int m_baseSolarSystem;
        public int m_baseStation;
        public string m_manifesto;
        public string m_announcement;
        public DateTime m_dismissEndTime;
        public DateTime m_leaderTransferEndTime;
        public string m_leaderTransferTargetUserId;
        public DateTime m_nextDailyRefreshTime;
        public DateTime m_nextWeeklyRefreshTime;
        public string m_walletAnnouncement;
        public int m_reinforcementEndHour;
        public int m_reinforcementEndMinuts;
        public bool m_reinforcementTimeHasSetted;
        /// <summary>
        /// Being a ushort, it wraps from 65535 to 0 if incremented past its top.
        /// </summary>
        public ushort m_version;
        public int m_memberCount;
        public bool m_haveOccupiedSolarSystem;
        public bool m_delete;
        public bool m_npcGuild;
        public bool m_isAutomaticCompensation;
        public DateTime m_createTime;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// Of the two logo fields only m_logoInfo is assigned here. Every string starts null and
        /// every DateTime starts at DateTime.MinValue, so readers must handle unset values.
        /// </summary>
        public GuildBasicInfo()
        {
            this.m_logoInfo = new GuildLogoInfo();
            DelegateBridge _c__Hotfix_ctor = GuildBasicInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

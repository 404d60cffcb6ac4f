/*
 * Serializable basic part of a guild member entry, identified by m_gameUserId and m_seq.
 * GuildMemberInfo holds it alongside the dynamic and runtime parts.
 */
using System;
using System.Collections.Generic;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMemberBasicInfo
    {
        public string m_gameUserId;
        public ushort m_seq;
        public List<GuildJobType> m_jobs;
        public DateTime m_joinTime;
        public ulong m_guildFleetId;
        private static DelegateBridge _c__Hotfix_ctor;

        public GuildMemberBasicInfo()
        {
            // A new member has an empty job list rather than a null one.
            this.m_jobs = new List<GuildJobType>();
            DelegateBridge _c__Hotfix_ctor = GuildMemberBasicInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

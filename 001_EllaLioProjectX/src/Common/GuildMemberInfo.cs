/*
 * Serializable guild member entry that bundles the basic, dynamic and runtime parts together with
 * the time the user last left a guild.
 */
using System;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMemberInfo
    {
        public GuildMemberBasicInfo m_basicInfo;
        public GuildMemberDynamicInfo m_dynamicInfo;
        public GuildMemberRuntimeInfo m_runtimeInfo;
        public DateTime m_lastLeaveGuildTime;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// All three parts are created up front, so callers can write into them directly without
        /// null checks.
        /// </summary>
        public GuildMemberInfo()
        {
            this.m_basicInfo = new GuildMemberBasicInfo();
            this.m_dynamicInfo = new GuildMemberDynamicInfo();
            this.m_runtimeInfo = new GuildMemberRuntimeInfo();
            this.m_lastLeaveGuildTime = DateTime.MinValue;
            DelegateBridge _c__Hotfix_ctor = GuildMemberInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

/*
 * Serializable guild member list with three ushort version numbers, named for the basic, dynamic
 * and runtime parts that each GuildMemberInfo carries.
 */
using System;
using System.Collections.Generic;
using IL;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMemberListInfo
    {
        public List<GuildMemberInfo> m_members;
        public ushort m_basicVersion;
        public ushort m_dynamicVersion;
        public ushort m_runtimeVersion;
        private static DelegateBridge _c__Hotfix_ctor;

        public GuildMemberListInfo()
        {
            // The member list starts empty rather than null.
            this.m_members = new List<GuildMemberInfo>();
            DelegateBridge _c__Hotfix_ctor = GuildMemberListInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

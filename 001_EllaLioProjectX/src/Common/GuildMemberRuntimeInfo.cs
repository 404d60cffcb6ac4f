/*
 * Serializable part of a guild member entry describing the member's current player state, such as
 * level, profession, location, online status and ship, plus timestamps.
 */
using System;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMemberRuntimeInfo
    {
        public ushort m_seq;
        public string m_name;
        public int m_level;
        public ProfessionType m_profession;
        public int m_avatarId;
        public int m_locateSolorSystem;
        public int m_evaluateScore;
        public DateTime m_lastOnlineTime;
        public bool m_isOnline;
        public int m_currSolarSystemId;
        public int m_currShipConfigId;
        public bool m_isInSpace;
        public DateTime m_lastReadGuildMomentsTime;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// Nothing is assigned here. Strings start null, numbers at 0, booleans false and times at
        /// DateTime.MinValue, so m_isOnline reads false until set.
        /// </summary>
        public GuildMemberRuntimeInfo()
        {
            DelegateBridge _c__Hotfix_ctor = GuildMemberRuntimeInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

/*
 * Serializable part of a guild member entry holding contribution, donation and information-point
 * counters, plus a solar system id. GuildMemberInfo keeps it next to the basic and runtime parts.
 */
using System;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildMemberDynamicInfo
    {
        public ushort m_seq;
        public long m_contribution;
        public long m_contributionCurrWeek;
        public long m_donateTradeMoneyToday;
        public int m_compensationDonateToday;
        public long m_informationPointCurrWeek;
        public int m_currDrivingFlagShipHangarSolarSystemId;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// Nothing is assigned here, so every counter begins at 0.
        /// </summary>
        public GuildMemberDynamicInfo()
        {
            DelegateBridge _c__Hotfix_ctor = GuildMemberDynamicInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

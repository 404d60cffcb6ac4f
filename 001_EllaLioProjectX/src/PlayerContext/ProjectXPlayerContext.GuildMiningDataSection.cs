using System;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The time of day (hour and minute) at which the guild's mining output is balanced.
        /// </summary>
        [Serializable]
        public class GuildMiningDataSection : DataSection
        {
            private int m_balanceTimeHour;
            private int m_balanceTimeMinute;

            public int GetMiningBalanceTimeHour()
            {
                return m_balanceTimeHour;
            }

            public int GetMiningBalanceTimeMinute()
            {
                return m_balanceTimeMinute;
            }

            public void ModifyMiningBalanceSetting(int balanceHour, int balanceMinute)
            {
                m_balanceTimeHour = balanceHour;
                m_balanceTimeMinute = balanceMinute;
                SetDirty();
            }
        }
    }
}

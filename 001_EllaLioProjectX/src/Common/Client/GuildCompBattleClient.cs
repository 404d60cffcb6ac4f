/*
 * Client-side battle component of a guild. Its only job is to store the reinforcement end hour and
 * minute in the guild data container, which it fetches from the owner each time it is used.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompBattleClient : GuildCompBattleBase, IGuildCompBattleClient
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompBattleClient(IGuildClientCompOwner owner) : base(owner)
        {
            m_owner = owner;
        }

        public void GuildBattleReinforcementEndTimeSet(int endHour, int endMinuts)
        {
            this.DC.UpdateGuildBattleSetting(endHour, endMinuts);
        }

        protected IGuildDataContainerClient DC
        {
            get
            {
                return m_owner.GetGuildDataContainer();
            }
        }
    }
}

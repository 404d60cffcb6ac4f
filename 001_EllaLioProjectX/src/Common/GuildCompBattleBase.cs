using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's battle settings: the time of day at which reinforcement for a guild battle
    /// ends, once the guild has set it.
    /// </summary>
    [Serializable]
    public class GuildCompBattleBase : GuildCompBase, IGuildCompBattleBase
    {
        public GuildCompBattleBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        protected GuildBasicInfo BasicInfo
        {
            get { return kfl.GetGuildDataContainer().GetGuildBasicInfo(); }
        }

        public int GetReinforcementEndHour()
        {
            return BasicInfo.m_reinforcementEndHour;
        }

        public int GetReinforcementEndMinuts()
        {
            return BasicInfo.m_reinforcementEndMinuts;
        }

        public bool HasReinforcementEndTimeSetted()
        {
            return BasicInfo.m_reinforcementTimeHasSetted;
        }
    }
}

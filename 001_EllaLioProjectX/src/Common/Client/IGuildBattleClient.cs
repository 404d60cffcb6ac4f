/*
 * Extends the guild battle interface with setting the reinforcement end time as an hour and a
 * minute.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildBattleClient : IGuildBattleBase
    {
        void GuildBattleReinforcementEndTimeSet(int endHour, int endMinuts);
    }
}

/*
 * Declares read access to the hour and minute of the guild mining balance time.
 */
using EllaLio.ConfigData;
using ProtoBuf;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMiningBase
    {
        int GetGuildMiningBalanceTimeHour();
        int GetGuildMiningBalanceTimeMinute();
    }
}

/*
 * Declares storage for the mining balance time, read as hour and minute separately and written
 * together in one call.
 */
using EllaLio.ConfigData;
using ProtoBuf;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMiningDataContainer
    {
        int GetMiningBalanceTimeHour();
        int GetMiningBalanceTimeMinute();

        void ModifyMiningBalanceSetting(int balanceHour, int balanceMinute);
    }
}

// Stand-in for the game server: the guild's mining balance time and reinforcement end time.
using System;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildMiningBalanceTimeInfoReq -> GuildMiningBalanceTimeInfoAck: the guild's daily mining
    ///       balance time; GuildMiningBalanceTimeResetReq -> GuildMiningBalanceTimeResetAck: set by
    ///       the mining admin permission, once a mining cycle (AccountStore.ResetGuildMiningBalanceTime);
    ///   GuildBattleReinforcementEndTimeSetReq -> GuildBattleReinforcementEndTimeSetAck: the daily end
    ///       of the guild's reinforcement time, by the battle setting permission (the guild's basic
    ///       info carries it).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildMining(object msg, DateTime now)
        {
            int hour, minute;
            switch (msg)
            {
                case GuildMiningBalanceTimeInfoReq req:
                    var info = new GuildMiningBalanceTimeInfoAck { Result = m_store.GetGuildMiningBalanceTime(m_account, out hour, out minute) };
                    info.BalanceHour = hour;
                    info.BalanceMinute = minute;
                    m_log(string.Format("{0}: GuildMiningBalanceTimeInfoReq -> {1}, {2}:{3:00}", m_name, info.Result, hour, minute));
                    Send(info);
                    return true;
                case GuildMiningBalanceTimeResetReq req:
                    var reset = new GuildMiningBalanceTimeResetAck { Result = m_store.ResetGuildMiningBalanceTime(m_account, req.BalanceTimeHour, req.BalanceTimeMinute, now) };
                    m_store.GetGuildMiningBalanceTime(m_account, out hour, out minute);
                    reset.BalanceHour = hour;
                    reset.BalanceMinute = minute;
                    m_log(string.Format("{0}: GuildMiningBalanceTimeResetReq {1}:{2:00} -> {3}, {4}:{5:00}", m_name, req.BalanceTimeHour, req.BalanceTimeMinute, reset.Result, hour, minute));
                    Send(reset);
                    return true;
                case GuildBattleReinforcementEndTimeSetReq req:
                    var war = new GuildBattleReinforcementEndTimeSetAck { Result = m_store.SetGuildReinforcementEndTime(m_account, req.EndHour, req.EndMinuts), EndHour = req.EndHour, EndMinuts = req.EndMinuts };
                    m_log(string.Format("{0}: GuildBattleReinforcementEndTimeSetReq {1}:{2:00} -> {3}", m_name, req.EndHour, req.EndMinuts, war.Result));
                    Send(war);
                    return true;
            }
            return false;
        }
    }
}

/*
 * Extends the shared guild currency interface with client updates: the whole currency info, the
 * wallet announcement ack, and trade money changes given as a long with a log type.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildCurrencyClient : IGuildCurrencyBase
    {
        void UpdateGuildCurrencyInfo(GuildCurrencyInfo currency);

        void OnGuildWalletAnnouncementSetAck(string announcement);

        /// <summary>
        /// 增减军团交易资金
        /// </summary>
        /// <param name="changeValue"></param>
        void GuildTradeMoneyModify(long changeValue, ConfigData.GuildCurrencyLogType logType);
    }
}

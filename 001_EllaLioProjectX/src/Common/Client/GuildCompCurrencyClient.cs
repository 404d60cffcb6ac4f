/*
 * Client guild currency component that applies server currency snapshots and acknowledgements to
 * guild state, either through the owner's data container or through the base class's modify
 * methods.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ConfigData;
    using System;

    [Serializable]
    public class GuildCompCurrencyClient : GuildCompCurrencyBase, IGuildCompCurrencyClient, IGuildCompCurrencyBase, IGuildCurrencyClient, IGuildCurrencyBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompCurrencyClient(IGuildClientCompOwner owner) : base(owner)
        {
            this.m_owner = owner;
        }

        public void UpdateGuildCurrencyInfo(GuildCurrencyInfo currency)
        {
            // Trade money, information points and tactical points are written as three separate
            // container updates.
            this.DC.UpdateTradeMoney(currency.m_tradeMoney);
            this.DC.UpdateInformationPoint(currency.m_informationPoint);
            this.DC.UpdateTacticalPoint(currency.m_tacticalPoint);
        }

        public void OnGuildWalletAnnouncementSetAck(string announcement)
        {
            this.ModifyWalletAnnouncement(announcement);
        }

        public void GuildTradeMoneyModify(long changeValue, GuildCurrencyLogType logType)
        {
            // The extra arguments of the base modify are filled with empty strings and zero.
            this.ModifyGuildTradeMoney(changeValue, logType, string.Empty, 0, string.Empty);
        }

        protected IGuildDataContainerClient DC =>
            this.m_owner.GetGuildDataContainer();
    }
}

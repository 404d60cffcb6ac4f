/*
 * Runs one guild wallet round in order against a server world. A guild is created and the member
 * is granted 1000 trade money by a GM request. Donation, currency, wallet and log requests then
 * follow, each reading the server state the earlier ones left, so their order matters.
 */
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// The wallet: a member's donation leaves its trade money for the guild's wallet
    /// through the store screen's net tasks (GuildDonateTradeMoneyReq, then the wallet and its log),
    /// and a gift of nothing, more than the member holds or past the day's sum is refused.
    /// </summary>
    [Collection("GameManager")]
    public class GuildWalletTests
    {
        [Fact]
        public void ADonationEntersTheWalletAndItsLogAndWrongSumsAreRefused()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                Assert.True(world.Ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000"));
                // SendGMReq returns before the grant shows on the client, so Tick keeps the world
                // running until the character reads 1000, and the donations start from a known
                // balance.
                world.Tick(() => world.Ctx.GetLBCharacter().GetTradeMoney() == 1000);

                // Zero is refused before anything moves. 300 then succeeds and leaves 1000 - 300 =
                // 700, so 701 is one more than held and gets its own refusal code.
                Assert.Equal(-1846, world.Run(new GuildDonateTradeMoneyReqNetTask(0)).m_result);
                Assert.Equal(0, world.Run(new GuildDonateTradeMoneyReqNetTask(300)).m_result);
                Assert.Equal(700UL, world.Ctx.GetLBCharacter().GetTradeMoney());
                Assert.Equal(-1847, world.Run(new GuildDonateTradeMoneyReqNetTask(701)).m_result);

                var guild = world.Ctx.GetLBGuild();
                // The guild's currency is read only after this request, and it holds just the 300
                // given.
                Assert.Equal(0, world.Run(new GuildCurrencyInfoReqNetTask(true)).m_result);
                Assert.Equal(300UL, guild.GetGuildCurrency().m_tradeMoney);
                var wallet = world.Run(new GuildWalletInfoReqNetTask());
                Assert.Equal(0, wallet.m_result);
                // The ranking holds one donor, this member, with the week's 300; the refused gifts
                // add nothing to it or to the day's own sum.
                Assert.Equal(new[] { 300L }, wallet.m_guildDonateRankingList.Select(donor => donor.DonateCountCurrWeek));
                Assert.Equal(300, guild.GetSelfDonateTradeMoneyToday());
                var entry = Assert.Single(wallet.m_guildDonateLogList);
                Assert.Equal(GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyDonateIncome, entry.m_type);
                Assert.Equal(300UL, entry.m_currBalance);

                // The log's filter: donations, and no purchases.
                var donations = world.Run(new GuildCurrencyLogInfoReqNetTask(1, 1UL << (int)GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyDonateIncome));
                // The filter is a bit mask where 1 shifted by a log type's value selects that type
                // alone. Page 1 lists the donation under the display name the world was built
                // with.
                Assert.Equal(new[] { "Ada Stone" }, donations.CurrencyLogInfo.Select(log => log.m_operatorName));
                Assert.Equal(1, donations.TotalPages);
                // A mask of the purchase type alone finds nothing, since no purchase was made.
                Assert.Empty(world.Run(new GuildCurrencyLogInfoReqNetTask(1, 1UL << (int)GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyPurchaseOutcome)).CurrencyLogInfo);

                // The day's sum (ConfigableConst 205) holds whatever the member holds.
                Assert.True(world.Ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000000"));
                // Another 1000000 makes 700 + 1000000 = 1000700, so 999701 is within the balance.
                // With 300 already given today the day's total would be 300 + 999701 = 1000001, so
                // the refusal comes from the day's sum.
                world.Tick(() => world.Ctx.GetLBCharacter().GetTradeMoney() == 1000700);
                Assert.Equal(-1849, world.Run(new GuildDonateTradeMoneyReqNetTask(999701)).m_result);
            }
        }
    }
}

/*
 * Checks how the guild block takes diplomacy notices and currency. Notices reach it through the
 * player context, which moves guild 20 between the enemy and friend lists while the player entry
 * stays put. A currency update sets three balances, and local spending through the guild takes
 * trade money down to zero and no lower.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Guild
{
    [Collection("GameManager")]
    public class GuildDiplomacyAndCurrencyTests
    {
        /// <summary>
        /// playerId defaults to null, so a notice built without it names only a guild.
        /// </summary>
        private static GuildDiplomacyUpdateNtf Ntf(DeplomacyOptType opt, uint guildId, string playerId = null)
        {
            return new GuildDiplomacyUpdateNtf { OptType = (uint)opt, GuildId = guildId, PlayerGameUserId = playerId };
        }

        [Fact]
        public void ADiplomacyNoticeMovesAnEntityBetweenTheEnemyAndFriendLists()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            var lb = world.LB;
            // As the server's notices reach the player context.
            world.Ctx.OnGuildDiplomacyUpdateNtf(Ntf(DeplomacyOptType.EnemyAdd, 20, "pirate"));
            Assert.True(lb.IsEnemy(null, 20, 0));
            // The one EnemyAdd notice named both guild 20 and player "pirate", and each is found
            // as an enemy by itself.
            Assert.True(lb.IsEnemy("pirate", 0, 0));

            world.Ctx.OnGuildDiplomacyUpdateNtf(Ntf(DeplomacyOptType.FriendAdd, 20));
            Assert.True(lb.IsFriend(null, 20, 0));
            Assert.False(lb.IsEnemy(null, 20, 0));
            // Adding guild 20 as a friend took it off the enemy list, while the player named in
            // the earlier notice stays an enemy.
            Assert.True(lb.IsEnemy("pirate", 0, 0));

            world.Ctx.OnGuildDiplomacyUpdateNtf(Ntf(DeplomacyOptType.FriendRemove, 20));
            Assert.False(lb.IsFriend(null, 20, 0));
            // After FriendRemove, guild 20 is in neither list.
            Assert.False(lb.IsEnemy(null, 20, 0));
        }

        [Fact]
        public void TheCurrencyReplySetsTheBalancesAndALocalSpendStopsAtZero()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            world.LB.UpdateGuildCurrency(new GuildCurrencyInfo { m_tradeMoney = 500, m_informationPoint = 40, m_tacticalPoint = 3 });
            var currency = world.LB.GetGuildCurrency();
            Assert.Equal(new ulong[] { 500, 40, 3 }, new[] { currency.m_tradeMoney, currency.m_informationPoint, currency.m_tacticalPoint });

            // 500 - 200 leaves 300.
            world.Guild.GuildTradeMoneyModify(-200, GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome);
            Assert.Equal(300UL, world.LB.GetGuildCurrency().m_tradeMoney);
            // Spending 1000 from 300 would go below zero; the unsigned balance stops at 0 instead.
            world.Guild.GuildTradeMoneyModify(-1000, GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome);
            Assert.Equal(0UL, world.LB.GetGuildCurrency().m_tradeMoney);
        }
    }
}

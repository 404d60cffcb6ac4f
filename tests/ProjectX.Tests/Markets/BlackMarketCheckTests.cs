using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// The black market's buy check (LogicBlockBlackMarketBase.CheckBlackMarketBuyItem) on a
    /// character in its station: a normal item (shop item 31002, repair parts) takes its store space.
    /// </summary>
    [Collection("GameManager")]
    public class BlackMarketCheckTests
    {
        [Fact]
        public void ANormalItemIsCheckedAgainstTheStoreSpace()
        {
            using (var world = new GuildServerWorld("marketeer", "Bo Reyes"))
            {
                var market = world.Ctx.GetLBBlackMarket();
                Assert.True(world.Ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000"));
                world.Tick(() => world.Ctx.GetLBCharacter().GetTradeMoney() == 1000);
                Dictionary<CurrencyType, long> need;
                int errCode;
                // Two fit and are paid in trade money.
                Assert.True(market.CheckBlackMarketBuyItem(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(31002, 2) }, out need, out errCode), errCode.ToString());
                Assert.Equal(30L, need[CurrencyType.CurrencyType_TradeMoney]);
                // One more than the free space holds is refused for the space.
                var size = LBStoreItem.GetStoreItemOccupySize(LBStoreItem.GetStoreItemConfigData(400101, StoreItemType.StoreItemType_Normal), 1);
                Assert.True(size > 0);
                var count = (int)(world.Ctx.GetLBItemStore().GetStoreSpaceFree() / size) + 1;
                Assert.False(market.CheckBlackMarketBuyItem(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(31002, count) }, out need, out errCode));
                Assert.Equal((int)ErrorCodes.BlackMarketBuyItemFailedStoreSpace, errCode);
            }
        }
    }
}

using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// Job 1, the auction: UnityHost/markets.input puts 3 of the 5 repair parts up
    /// (AuctionStoreUITask: one more than held is refused by the count's own limit), then the
    /// auction's net tasks buy as that character: its own order is not sold to it, a second
    /// character's is, for trade money, and that seller is paid less the tax.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class AuctionTests
    {
        [Fact]
        public void AnItemPutUpLeavesTheStoreAndABuyPaysAnotherSellersOrderInTradeMoney()
        {
            using (var run = new StationInputRun("markets.input"))
            {
                string pending;
                Assert.True(run.RunThroughJob(1, out pending), pending);
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Contains(run.ServerLog, line => line.EndsWith("AuctionItemOnShelveReq 31001 x3 at 20 for 24 h -> 0, order 1, fee 2000, bind money 3000"));
                var sale = Assert.Single(ctx.GetLBAuction().GetPlayerAuctionItemList());
                Assert.Equal(3, sale.m_auctionItemCurrCount);
                Assert.Equal(2, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));
                Assert.Equal(3000UL, ctx.GetLBCharacter().GetBindMoney());
                // The count of the screen that puts items up never passes what is held.
                var putUp = (AuctionStoreUIController)typeof(AuctionStoreUITask).GetField("m_mainCtrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(run.FindTask<AuctionStoreUITask>(AuctionStoreUITask.TaskName));
                putUp.SetMaxSellCount(2);
                putUp.SellCount = 3;
                Assert.Equal(2, putUp.SellCount);

                // Only its own order is on sale: nothing it can buy.
                Assert.Equal(ErrorCode.ErrCodeAuctionBuyIdNotFindOrderError, Buy(run, 1, 20).Ack.Result);

                // A second character's order of 2 at 25.
                AccountStore.Account account;
                var store = run.Server.Store;
                Assert.Equal(0, store.CheckAuthToken("trader:pw", out account));
                Assert.Equal(0, store.CreateCharacter(account, new CreateCharactorReq { CharactorPlayerName = "Ada Quill", GrandFaction = 1,
                    Profession = (int)ProfessionType.ProfessionType_Engineer, Gender = (int)GenderType.GenderType_Female }, DateTime.Now));
                store.AddAuctionOrder(account.GameUserId, 31001, 2, 25, 24, DateTime.Now);

                // A cost the orders do not make is refused with the orders as they are.
                var forecast = Buy(run, 2, 40);
                Assert.Equal(ErrorCode.ErrCodeAuctionBuyTradeMoneyForecastError, forecast.Ack.Result);
                Assert.Equal(2, forecast.Ack.TotalItemCount);

                Assert.Equal(0, Buy(run, 2, 50).Ack.Result);
                Assert.True(run.RunFramesUntil(() => ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101) == 4));
                Assert.Equal(2950UL, ctx.GetLBCharacter().GetTradeMoney());
                // The seller is paid 50 less the 5% tax, and its order is gone.
                Assert.Equal(47UL, account.Character.TradeMoney);
                Assert.Empty(store.ListAuctionOrders(order => order.SellerUserId == account.GameUserId));
            }
        }

        private static AuctionItemBuyReqNetTask Buy(StationInputRun run, int count, long cost)
        {
            var task = new AuctionItemBuyReqNetTask(31001, count, cost);
            task.Start();
            Assert.True(run.RunFramesUntil(() => task.State == Task.TaskState.Stopped));
            return task;
        }
    }
}

using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// A purchase as the NPC shop sends it: the shop greets through its NPC
    /// (InStationNpcDialogStartReqNetTask, which sets up the shop's goods), then
    /// NpcShopBuyItemReqNetTask; the server takes the price from the character's bind money and
    /// puts the goods in its item store, and refuses an order the money does not pay for; one is
    /// sold back from its store slot (StoreItemBatchSaleReqNetTask).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationNpcShopTests
    {
        [Fact]
        public void TheQuartermasterSellsForBindMoneyIntoTheItemStoreAndRefusesWhatTheMoneyDoesNotPay()
        {
            using (var run = new StationInputRun())
            {
                string pending;
                Assert.True(run.RunThroughJob(1, out pending), pending);
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var character = run.Server.Store.ListOnlineCharactersIn(ctx.GetLBCharacter().GetSolarSystemId(), null)[0];
                character.BindMoney = 1000;

                var greet = new InStationNpcDialogStartReqNetTask(22001);
                greet.Start();
                Assert.True(run.RunFramesUntil(() => greet.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Stopped));
                Assert.Equal(0, greet.StartNpcDialogReqResult);

                // Twenty-one crates at 50 need 1050: refused, nothing taken.
                var tooMuch = Buy(run, 22002, 21);
                Assert.Equal((int)ErrorCodes.NPCShop_BindMoneyNotEnough, tooMuch.Result);
                Assert.Equal(1000UL, character.BindMoney);

                // Two repair parts at 100: paid, and they are in the client's item store.
                var bought = Buy(run, 22001, 2);
                Assert.Equal(0, bought.Result);
                Assert.Equal(800UL, character.BindMoney);
                Assert.Equal(800UL, ctx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_BindMoney));
                Assert.Equal(2, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));

                // One sold back from its store slot at its sale price (10).
                var slot = ctx.GetLBItemStore().GetMSStoreItemById(StoreItemType.StoreItemType_Normal, 400101).GetStoreItemIndex();
                var sale = new StoreItemBatchSaleReqNetTask(new List<ProIdValueInfo> { new ProIdValueInfo { Id = slot, Value = 1 } });
                sale.Start();
                Assert.True(run.RunFramesUntil(() => sale.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Stopped));
                Assert.Equal(0, sale.Result);
                Assert.Equal(810UL, character.BindMoney);
                Assert.Equal(810UL, ctx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_BindMoney));
                Assert.Equal(1, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));
            }
        }

        private static NpcShopBuyItemReqNetTask Buy(StationInputRun run, int shopItemId, int count)
        {
            var task = new NpcShopBuyItemReqNetTask(new List<ProIdValueInfo> { new ProIdValueInfo { Id = shopItemId, Value = count } });
            task.Start();
            Assert.True(run.RunFramesUntil(() => task.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Stopped));
            return task;
        }
    }
}

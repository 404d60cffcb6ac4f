using System;
using System.IO;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using GameServer;
using ProjectX.Tests.Guild;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// The auction: UnityHost/markets.input puts 3 of the 5 repair parts up
    /// (AuctionStoreUITask: one more than held is refused by the count's own limit) and its own
    /// order is not sold to it; then UnityHost/markets-buyer.input, a second character, buys 2
    /// through the screen's Other category and buy row, for trade money (its filter panel opened
    /// and hidden again by a tap beside it on the way), and the seller is paid
    /// less the tax; a third player's purchase shows at once on the seller's open sell tab.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class AuctionTests
    {
        [Fact]
        public void AnItemPutUpLeavesTheStoreAndABuyPaysAnotherSellersOrderInTradeMoney()
        {
            using (var run = new StationInputRun("markets.input"))
            {
                // The put-up screen's choice and count as the user last saw them before its close.
                var selectedField = typeof(AuctionStoreUITask).GetField("m_selectedItemIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                int lastSelected = -1;
                string lastCount = null;
                // The put-up screen's tip panel, shown by the price's tip button and
                // hidden by a tap beside it.
                bool tipShown = false, tipClosed = false;
                run.OnFrame += () =>
                {
                    var tip = UnityEngine.GameObject.Find("SceneRoot/UIRoot")?.transform.Find("AuctionStoreUILayer/PutawayCommodityUIPrefab/TipPanel");
                    tipClosed |= tip != null && tipShown && !tip.gameObject.activeSelf;
                    tipShown |= tip != null && tip.gameObject.activeSelf;
                    var task = run.FindTask<AuctionStoreUITask>(AuctionStoreUITask.TaskName);
                    if (task != null && task.State == Task.TaskState.Running && !task.IsAnyPipeLineRuning())
                    {
                        lastSelected = (int)selectedField.GetValue(task);
                        lastCount = UnityEngine.GameObject.Find("SceneRoot/UIRoot/AuctionStoreUILayer/PutawayCommodityUIPrefab/TradePanel/SellCountGroup/CountText")?.GetComponent<UnityEngine.UI.Text>().text;
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(1, out pending), pending);
                Assert.True(tipShown && tipClosed);
                // The sell tab's six slots: only the order's shows an item; the free ones (Empty) hide it.
                var slots = Array.FindAll(UnityEngine.Object.FindObjectsOfType<AuctionSellItemUIController>(), slot => slot.transform.parent.name == "Content");
                Assert.Equal(6, slots.Length);
                Assert.True(Assert.Single(slots, slot => slot.m_nameText.gameObject.activeSelf || slot.m_itemDummy.activeSelf).m_state.CheckCurrentState(AuctionUITask.SellItemStateNormal));
                // After the listing, the first tap on the repair parts chose them, with the 2 left:
                // the store's update had come before the listing's answer, on which the screen refreshes.
                Assert.True(lastSelected >= 0);
                Assert.Equal("2", lastCount);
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

                // A third player buys 1 while the sell tab is open: the trade money on it takes the
                // income (20 less the 5% tax) at once. He puts it up again at 20: 3 are on sale again.
                using (var pilot = new GuildServerWorld.OtherPlayer(run.Server.TcpPort, "pilot", "Ike Hart"))
                {
                    Assert.Equal(0, pilot.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMADDCURRENCY CurrencyType 2 Count 20" }).Result);
                    Assert.Equal(0, pilot.Ask<AuctionItemBuyAck>(new AuctionItemBuyReq { AuctionItemId = 31001, ItemCount = 1, Cost = 20 }).Result);
                    Assert.True(run.RunFramesUntil(() => UnityEngine.GameObject.Find("SceneRoot/UIRoot/AuctionUILayer/AuctionUIPrefab/SMoneyGroup/MoneyNumberText").GetComponent<UnityEngine.UI.Text>().text == "3,019"));
                    Assert.Equal(0, pilot.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMADDCURRENCY CurrencyType 1 Count 2000" }).Result);
                    Assert.Equal(0, pilot.Ask<AuctionItemOnShelveAck>(new AuctionItemOnShelveReq { AuctionItemId = 31001, ItemCount = 1, Price = 20, Period = 24 }).Result);
                }

                // A second character (markets-buyer.input, the "trader" account) finds the order
                // under the type its Other category gives the repair parts, and buys 2 through the
                // buy row's panel (of the first order, the older at the same price); the seller is
                // paid 40 less the 5% tax.
                var setting = File.ReadAllText(Path.Combine(InputDir(), "markets-buyer.setting.json"));
                var applied = false;
                run.OnFrame = () =>
                {
                    if (!applied)
                    {
                        applied = true;
                        Newtonsoft.Json.JsonConvert.PopulateObject(setting, GameManager.Instance.GameClientSetting);
                    }
                };
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                Assert.True(run.RunThroughJob(99, out pending, "markets-buyer.input"), pending);
                // The 5 typed past the 3 on sale were refused with the client's tip (the count set to 3).
                Assert.Contains(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionBuyCountOverThanBuyTotalItemCount), tips);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("AuctionItemTypeListReq type 90 -> 0, 31001 x3 from 20, 31002 x0 from 0"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("AuctionItemBuyReq 31001 x2 for 40 -> 0, trade money 2960"));
                }
                lock (run.Logs)
                {
                    // The category toggles changed their states (CloseAndContainSelected) as they list their types.
                    Assert.DoesNotContain(run.Logs, line => line.Contains("ItemCategoryInfo has no state"));
                    // The filter panel's open and close played SortPanel's Normal.
                    Assert.DoesNotContain(run.Logs, line => line.Contains("SortPanel has no state"));
                }
                // The tap beside the filter panel hid it (the input's gone line waited for that).
                var filter = Assert.Single(UnityEngine.Object.FindObjectsOfType<ItemFilterUIController>());
                Assert.False(filter.IsFilterPanelShow());
                Assert.False(filter.m_commonUIStatePanelMode.gameObject.activeSelf);
                Assert.False(filter.m_backGroundButton.gameObject.activeSelf);
                ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.True(run.RunFramesUntil(() => ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101) == 2));
                Assert.Equal(3057UL, run.Server.Store.FindCharacter("player").TradeMoney);

                // A cost the orders left do not make is refused with the orders as they are.
                var forecast = Buy(run, 1, 10);
                Assert.Equal(ErrorCode.ErrCodeAuctionBuyTradeMoneyForecastError, forecast.Ack.Result);
                Assert.Equal(1, forecast.Ack.TotalItemCount);
            }
        }

        private static string InputDir()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", "markets-buyer.setting.json")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "UnityHost");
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

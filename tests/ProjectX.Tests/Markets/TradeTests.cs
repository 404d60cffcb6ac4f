using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// Trade: UnityHost/markets.input opens the trade screen from the menu, buys 2 Refined
    /// Ore at this station's trader (30 each) and sells them to its commodity buyer at the price
    /// the server keeps (45); a third ore is more than is held and is not offered for sale.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TradeTests
    {
        [Fact]
        public void OreBoughtFromTheTraderIsSoldToTheBuyerWhosePriceFallsWithWhatItBought()
        {
            using (var run = new StationInputRun("markets.input"))
            {
                // Each row shows its state's button alone: the shop at this station
                // (OpenShop), Goto elsewhere (Goto on the buy tab, GotoSell on the sell tab).
                var shown = new System.Collections.Generic.HashSet<string>();
                run.OnFrame += () =>
                {
                    foreach (var row in UnityEngine.Object.FindObjectsOfType<TradeListItemUIController>())
                    {
                        var state = row.ButtonGroupUIStateCtrl.GetCurrentUIState()?.StateName;
                        if (state != null)
                        {
                            shown.Add(state + ":" + (row.OpenShopButton.gameObject.activeSelf ? "OpenShop" : "") + (row.GotoButton.gameObject.activeSelf ? "Goto" : "") + (row.TransportButton.gameObject.activeSelf ? "Transport" : ""));
                        }
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(3, out pending), pending);
                Assert.Equal(new[] { "Goto:Goto", "GotoSell:Goto", "OpenShop:OpenShop" }, System.Linq.Enumerable.OrderBy(shown, s => s, System.StringComparer.Ordinal));
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Contains(run.ServerLog, line => line.EndsWith("NpcShopBuyItemReq 31011 x2 -> 0, bind money 4000"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("TradeListInfoReq item 31011 legal True -> 0, npc 31012 at station 1 pays 45, npc 31013 at station 21001 pays 45"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("TradeNpcShopSaleItemsReq npc 31012 31011 x2 -> 0, paid 90, trade money 2900"));
                Assert.Equal(2900UL, ctx.GetLBCharacter().GetTradeMoney());
                Assert.Equal(0, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));

                var list = new GetTradeListInfoReq(true, 31011);
                list.Start();
                Assert.True(run.RunFramesUntil(() => list.State == Task.TaskState.Stopped));
                Assert.Equal(0, list.Result);
                var buyers = ((LogicBlockTradeClient)ctx.GetLBTrade()).GetTradeLegalListItemInfosByItemId(31011);
                Assert.Equal(43, buyers.Find(buyer => buyer.m_tradeNpcDNId.NpcId == 31012).m_currPrice);
                Assert.Equal(45, buyers.Find(buyer => buyer.m_tradeNpcDNId.NpcId == 31013).m_currPrice);
            }
        }

        /// <summary>
        /// UnityHost/markets-trade2.input: 2 Refined Ore bought at Alpha's station with the 60 trade
        /// money held (a third tap is past the money left: refused with its tip, StringTable 185)
        /// go into the ship's cargo, the ship flies through the star gate and docks at Beta's
        /// station 21001, whose commodity buyer takes them from the cargo at the price the server
        /// keeps for him.
        /// </summary>
        [Fact]
        public void OreBoughtInAlphaIsSoldFromTheCargoToBetasBuyer()
        {
            using (var run = new StationInputRun("markets-trade2.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Contains("交易货币不足", tips);
                Assert.Contains(run.ServerLog, line => line.Contains("NpcShopBuyItemReq 31011 x2 -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("HangarShipTransformSingleItemFromMSStoreReq hangar 0 store item 1 x2 -> 0, cargo store item 2"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("ship 1 docked at station 21001 in solar system 1002"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("TradeNpcShopSaleItemsReq npc 31013 31011 x2 -> 0, paid 90, trade money 90"));
                Assert.Equal(90UL, ctx.GetLBCharacter().GetTradeMoney());
                Assert.Equal(21001, ctx.GetLBCharacter().GetSpaceStationId());
            }
        }

        /// <summary>
        /// UnityHost/markets-trade-strike.input: 2 Refined Ore bought (stored bound, as trade goods
        /// are picked) and a buyer's Goto on the sell tab: the strike screen's trade loading panel
        /// offers the 2 held and its Yes loads them before the undock.
        /// </summary>
        [Fact]
        public void TheStrikeScreensTradePanelLoadsTheBoundOreTheStoreHolds()
        {
            using (var run = new StationInputRun("markets-trade-strike.input"))
            {
                var loading = run.CollectTexts("NumberTitleText");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.Contains("2", loading);
                Assert.Contains(run.ServerLog, line => line.EndsWith("HangarShipTransformSingleItemFromMSStoreReq hangar 0 store item 1 x2 -> 0, cargo store item 2"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("SpaceStationLeaveForCelestialReq ship 1 from station 1 -> 0"));
            }
        }
    }
}

using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 2 of the station as the input runs it: the quartermaster's "Show me your goods" opens
    /// the shop screen (NpcShopMainUITask, NpcShopUIPrefab and its parts) on its goods; a tap on a
    /// good that a new character's bind money does not pay is refused by the shop's own money
    /// check with its tip, and no order reaches the server; its item store sale tab, with nothing
    /// the shop buys, shows no row, and the buy tab tapped after it turns it off
    /// and shows the goods again (the two tabs are one choice). The quest
    /// Station Orientation pays 300 bind money (confirmed at the next station entry, after a log
    /// out and in); then two
    /// crates (two taps) and two repair parts (a long press's count window, NpcShopBuyOrSellWndUITask,
    /// which its Confirm closes) are bought through the shop's order list, whose Back asks in the
    /// confirm window (its Confirm buys and leaves), and one repair part is sold back from
    /// the item store sale tab, whose automatic sale box lists the repair parts (its item shows, and
    /// its tap their info); a crate's sale is
    /// left by the window's Cancel. Then ten railgun rounds from the GM panel (NpcShopItemType 58)
    /// are sold there: a tap puts their default sale count (10, the type's
    /// NpcShopItemSaleCountInfo row) in the sale and the Back's window sells them.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationNpcShopScreenTests
    {
        [Fact]
        public void TheShopRefusesWhatTheMoneyDoesNotPayThenSellsForTheQuestRewardAndBuysOneBack()
        {
            using (var run = new StationInputRun())
            {
                // The tip of the client's code -1037 (the bind money's "not enough"), its row in
                // ConfigDataErrorCodeTip, shows on the way.
                // The count window's plus past what the money pays shows the currency's own tip.
                // The goods list in its Empty state shows no row.
                // The buy and sale tabs are never on together.
                bool tipShown = false, windowTipShown = false, emptyListRows = false, bothTabsOn = false;
                // The automatic sale box's items' counts.
                var boxCounts = new System.Collections.Generic.HashSet<string>();
                run.OnFrame = () =>
                {
                    var box = UnityEngine.Object.FindObjectOfType<NpcShopAutomaticSellBoxUIController>();
                    var cells = box != null ? box.ItemSellListScrollRect.content : null;
                    foreach (var text in cells != null ? cells.GetComponentsInChildren<UnityEngine.UI.Text>() : new UnityEngine.UI.Text[0])
                    {
                        boxCounts.Add(text.name + " " + text.text);
                    }
                    var texts = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>();
                    var list = UnityEngine.Object.FindObjectOfType<NpcShopItemListUIController>();
                    var shop = UnityEngine.Object.FindObjectOfType<NpcShopMainUIController>();
                    bothTabsOn |= shop != null && shop.m_buyItemToggle.isOn && shop.m_itemStoreSellToggle.isOn;
                    emptyListRows |= list != null && list.m_npcShopItemListCtrl.CheckCurrentState("Empty") && list.m_scrollRect.content.gameObject.activeInHierarchy;
                    tipShown = tipShown || texts.Any(text => text.text == "绑定货币不足，买不起这么多。");
                    windowTipShown = windowTipShown || texts.Any(text => text.text == "绑定货币不足");
                };
                var confirmPrices = run.CollectTexts("PriceGroup");
                var autoSalePrices = run.CollectTexts("SellGroup");
                var itemInfos = run.CollectTexts("ItemSimpleInfoUIPrefab(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(2, out pending), pending);
                // The confirm window at the order's (300), the crate's (40) and the rounds' (20) price;
                // the automatic sale box at the five repair parts' (50).
                Assert.Superset(new System.Collections.Generic.HashSet<string> { "300", "40", "20" }, confirmPrices);
                Assert.Contains("50", autoSalePrices);
                Assert.Contains("CountText 5", boxCounts);
                Assert.Contains("维修零件", itemInfos);

                Assert.True(tipShown);
                Assert.True(windowTipShown);
                Assert.False(emptyListRows);
                Assert.False(bothTabsOn);
                Assert.Equal(Task.TaskState.Paused, run.FindTask<NpcShopMainUITask>(NpcShopMainUITask.TaskName).State);
                Assert.Equal(Task.TaskState.Paused, run.FindTask<NpcShopBuyOrSellWndUITask>(NpcShopBuyOrSellWndUITask.TaskName).State);
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
                string[] server;
                lock (run.ServerLog)
                {
                    server = run.ServerLog.ToArray();
                }
                // The refused tap sent nothing: the only order comes after the quest's reward.
                var confirm = System.Array.FindIndex(server, line => System.Text.RegularExpressions.Regex.IsMatch(line, @"QuestCompleteConfirmReq instance \d+ quest 28002 -> 0"));
                var orders = server.Where(line => line.Contains("NpcShopBuyItemReq")).ToArray();
                Assert.True(confirm >= 0);
                Assert.Single(orders);
                Assert.Contains("NpcShopBuyItemReq 22002 x2, 22001 x2 -> 0, bind money 0", orders[0]);
                Assert.True(System.Array.IndexOf(server, orders[0]) > confirm);
                Assert.Contains(server, line => line.Contains("StoreItemBatchSaleReq slot 1 x1 -> 0, bind money 10"));
                Assert.Equal(2, server.Count(line => line.Contains("StoreItemBatchSaleReq")));
                // The rounds at their sale price, 2 each.
                Assert.Contains(server, line => line.Contains("StoreItemBatchSaleReq slot 3 x10 -> 0, bind money 30"));

                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(30UL, ctx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_BindMoney));
                Assert.Equal(0, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_NormalAmmo, 300101));
                Assert.Equal(4, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));
                Assert.Equal(2, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 22001));
            }
        }

        [Fact]
        public void TheItemPanelsDetailReturnsToTheShopOnTheGoodsTypeItShows()
        {
            using (var run = new StationInputRun())
            {
                string pending;
                Assert.True(run.RunThroughJob(2, out pending), pending);
                // The shop again on its second goods type, Weapons (the railgun alone): the railgun's
                // icon shows its item panel, whose Detail button opens the detail screen; Close
                // returns to the shop, and a price sort lists the type's goods again.
                Assert.True(run.RunLines(out pending,
                    "click SpaceStationUI3DSceneLayer/SpaceStation_Outpost/Shop",
                    "wait 60",
                    "click NpcListTalkerDialogUILayer/NPCTalkerDialogUIPrefabNEW/DialogDetail/OptionButtons/Option1",
                    "wait 60",
                    "click ItemTypeToggles/NpcItemTypeToggleUIPrefab(Clone)#2",
                    "wait 30",
                    "click NpcShopUILayer/NpcShopUIPrefab/NpcShopItemListDummy/NpcShopItemListUIPrefab(Clone)/Viewport/Content/NpcShopListItemUIPrefab/ItemDummy/CommonItemIconUIPrefab(Clone)",
                    "wait 30",
                    "click ItemSimpleInfoUIPrefab(Clone)/ButtonGroup/DetailButton",
                    "wait 60",
                    "click ItemDetailInfoUILayer/ItemDetailInfoPanelUIPrefab/DetailPanel/CloseButton",
                    "wait 60",
                    "click NpcShopUILayer/NpcShopUIPrefab/SortList/SortListButton",
                    "wait 10",
                    "click NpcShopUILayer/NpcShopUIPrefab/SortList/SortPanel/BGFrameImage/SortButtonPanel/PriceButton",
                    "wait 30"), pending);
                var names = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()
                    .Where(text => text.name == "NameText" && text.transform.parent.name == "NpcShopListItemUIPrefab" && text.gameObject.activeInHierarchy)
                    .Select(text => text.text).ToArray();
                Assert.Contains("轨道炮", names);
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
            }
        }
    }
}

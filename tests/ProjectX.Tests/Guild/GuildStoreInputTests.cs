using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// guild.input founds the guild and on the same server
    /// guild-wallet.input puts two frigates and a railgun into its store from the GM panel, donates,
    /// and the store screen (GuildStoreUITask) shows the wallet's balance and lists the items by
    /// category (the menu tree's item templates), one of them picked. 装备 and 组件 list
    /// their types (EquipCategoryInfo), 装备's first the two enhancers; 建筑 → 能源中心 the
    /// headquarters module; then guild-store.input's benefits tab shows its five milestones.
    /// guild-wallet.input's gone lines wait for the other page and the currency box to
    /// be hidden.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildStoreInputTests
    {
        [Fact]
        public void TheStoreListsTheGuildsItemsByCategoryAndTheWalletShowsItsBalance()
        {
            using var run = new StationInputRun("guild.input");
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            var balances = run.CollectTexts("TradeMoney");
            var types = run.CollectTexts("GuildItemTypeMenuItemUIPrefab(Clone)");
            var picked = run.CollectTexts("ItemSimpleInfoUIPrefab(Clone)");
            Assert.True(run.RunThroughJob(99, out pending, "guild-wallet.input"), pending);
            var milestones = run.CollectTexts("RewardIcon");
            Assert.True(run.RunThroughJob(1, out pending, "guild-store.input"), pending);

            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildCurrencyInfoReq -> 0, trade money 500, information points 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildItemStoreInfoReq -> 0, 6 items"));
            }
            // The balance after the donation of 500, the frigates' item type and the picked scout.
            Assert.Contains("500", balances);
            Assert.Contains("护卫舰", types);
            Assert.Contains("侦察舰", picked);
            Assert.Contains("自身增强", types);
            Assert.Contains("伤害增强", types);
            Assert.Contains("能源中心", types);
            Assert.Contains("引力信号扫描器", picked);
            Assert.Contains("总部部署模块", picked);
            // The milestones' thresholds, 100 to 500.
            foreach (var threshold in new[] { "100", "200", "300", "400", "500" })
            {
                Assert.Contains(threshold, milestones);
            }
        }
    }
}

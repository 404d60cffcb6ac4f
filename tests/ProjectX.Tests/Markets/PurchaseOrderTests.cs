using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using System.Linq;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Markets
{
    /// <summary>
    /// Purchase orders: UnityHost/markets-purchase.input founds a guild, fits a railgun and
    /// opens the order form (PurchaseOrderUITask) from the ship template screen's Purchase button;
    /// two sets order two railguns, a second order of them is refused, and the guild's purchase
    /// screen lists the order.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class PurchaseOrderTests
    {
        [Fact]
        public void TheTemplatesItemsAreOrderedOnceAndListed()
        {
            using (var run = new StationInputRun("markets-purchase.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The guild purchase screen's edit buttons, by its state (none set at
                // the opening: Normal): Normal shows Compile alone (the leader's permission), Edit
                // Quit, Batch and Filter, Batch Revocation and Cancel.
                var shown = new System.Collections.Generic.HashSet<string>();
                run.OnFrame += () =>
                {
                    var screen = UnityEngine.Object.FindObjectOfType<GuildPurchaseUIController>();
                    if (screen != null)
                    {
                        var buttons = new[] { screen.m_editBtn, screen.m_stopEditBtn, screen.m_batchEditBtn, screen.m_filterBtn, screen.m_revocationBtn, screen.m_cancelBtn };
                        shown.Add((screen.m_editPanel.GetCurrentUIState()?.StateName ?? "Normal") + ":" + string.Join(" ", System.Array.FindAll(buttons, b => b.gameObject.activeSelf).Select(b => b.name)));
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(4, out pending), pending);
                Assert.Equal(new[] { "Batch:RevocationButton CancelButton", "Edit:QuitCompileButton BatchButton FilterButton", "Normal:CompileButton" }, shown.OrderBy(s => s, System.StringComparer.Ordinal));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildPurchaseOrderCreateReq 31003 x2 -> 0, order 1"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildPurchaseOrderCreateReq 31003 x1 -> -1861"));
                Assert.Contains("采购订单已发布", tips);
                Assert.Contains("该物品已有采购订单", tips);
                var guild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                var order = Assert.Single(guild.GetGuildPurchaseOrderListInfo());
                Assert.Equal(31003, order.m_auctionItemId);
                Assert.Equal(2, order.m_restItemCount);
            }
        }

        /// <summary>
        /// 2 sets typed, the railgun's detail opened and closed (the form fills again at 0
        /// sets), then 3 sets typed order 3 railguns, not the 1 that the 2 sets typed before add.
        /// </summary>
        [Fact]
        public void SetsTypedAfterAnItemsDetailOrderThatMany()
        {
            using (var run = new StationInputRun("markets-purchase.input"))
            {
                string pending;
                Assert.True(run.RunThroughJob(5, out pending), pending);
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildPurchaseOrderCreateReq 31003 x3 -> -1861"));
            }
        }
    }
}

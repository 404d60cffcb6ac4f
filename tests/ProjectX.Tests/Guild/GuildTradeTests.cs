using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Trade ports: UnityHost/guild-trade.input founds a guild, is refused the trade entry's
    /// guild trade while the guild has no trade port, deploys the headquarters and the trade port
    /// of Alpha (held from the GM panel), and the trade screen's guild mode opens the port's info
    /// (GuildTradePortInfoUITask) on it; its order editor (GuildTradeOrderEditUITask) refuses a
    /// count of 0, a count over the maximum and a price out of range with their tips, places an
    /// order and edits its count and price. It withdraws the order and places another,
    /// whose transport the sell tab refuses to its own guild (-2909).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildTradeTests
    {
        [Fact]
        public void TheTradeScreensGuildModeShowsTheHeldSystemsTradePortAndEditsItsOrder()
        {
            using (var run = new StationInputRun("guild-trade.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var ports = run.CollectTexts("GuildTradePortListItemUIPrefab(Clone)");
                // The withdrawal box's detail panel states as they change: its toggle opens it again
                // in the box shown again after the box closed with it open.
                var detailStates = new System.Collections.Generic.List<string>();
                run.OnFrame += () =>
                {
                    var box = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.GuildTradeOrderRevocationConfirmUIController>();
                    var state = box?.DetailInfoPanelCtrl.GetCurrentUIState()?.StateName;
                    if (state != null && (detailStates.Count == 0 || detailStates[detailStates.Count - 1] != state))
                    {
                        detailStates.Add(state);
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(3, out pending), pending);
                Assert.Contains("军团尚无可用的贸易港", tips);
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePortExtraInfoListReq version 0 -> 0, version 0, 0 trade ports"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePortExtraInfoListReq version 0 -> 0, version 5, 1 trade ports"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePortTradeInfoReq solar system 1001 -> 0, no order, no transport"));
                Assert.Contains("阿尔法贸易港", ports);
                Assert.Contains("采购数量和价格必须大于0", tips);
                // A count over the maximum and a price out of the good's range (above, below) show
                // their own tips; the range's text takes no values, as its callers pass none.
                Assert.Contains("采购数量超过上限", tips);
                Assert.Contains("采购价格超出允许范围", tips);
                Assert.DoesNotContain(run.Exceptions, e => e.Contains("FormatException"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePurchaseOrderCreateReq solar system 1001 item 31011 x3 at 32 -> 0, order 1: item 31011 x3 at 32, version 1"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePurchaseOrderUpdateReq solar system 1001 order 1 x5 at 31 -> 0, order 1: item 31011 x5 at 31, version 2"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildTradePurchaseOrderCreateReq solar system 1001 item 31011 x10 at 30 -> 0, order 2: item 31011 x10 at 30, version 1"));
                Assert.Contains("不能为本军团的采购订单运输", tips);
                Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildTradeTransportCreateReq"));
                Assert.Equal(new[] { "PanelOpen" }, detailStates);
            }
        }
    }
}

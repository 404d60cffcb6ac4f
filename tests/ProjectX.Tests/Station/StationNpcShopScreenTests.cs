using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 2 of the station as far as the screen goes: the quartermaster's "Show me your goods"
    /// opens the shop screen (NpcShopMainUITask, NpcShopUIPrefab and its parts) on its goods; a tap
    /// on the first good, which a new character's bind money does not pay, is refused by the
    /// shop's own money check with its tip, and no order reaches the server.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationNpcShopScreenTests
    {
        [Fact]
        public void TheShopScreenOpensFromTheDialogAndRefusesAGoodTheMoneyDoesNotPay()
        {
            using (var run = new StationInputRun())
            {
                string pending;
                Assert.True(run.RunThroughJob(2, out pending), pending);

                Assert.Equal(Task.TaskState.Running, run.FindTask<NpcShopMainUITask>(NpcShopMainUITask.TaskName).State);
                // The tip of the client's code -1037 (the bind money's "not enough"), its row in
                // ConfigDataErrorCodeTip.
                Assert.Contains(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(), text => text.text == "绑定货币不足，买不起这么多。");
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
                lock (run.ServerLog)
                {
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("NpcShopBuyItemReq"));
                }
            }
        }
    }
}

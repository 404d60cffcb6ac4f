using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Captains
{
    /// <summary>
    /// README's repair run of the captains: UnityHost with --input
    /// UnityHost/captains-repair.input: a hired captain's ship lost (the GM panel's
    /// GMCAPTAINSHIPLOST), the login after it, and CaptainShipUnlockAndRepairUITask's Repair; then
    /// the second ship's Unlock with one module of two, through the buy panel's Confirm.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CaptainShipRepairInputTests
    {
        [Fact]
        public void TheLostShipIsToldAtTheNextLoginAndRepairedWithOneModule()
        {
            using (var run = new StationInputRun("captains-repair.input"))
            {
                // The box offers Repair alone in Repair and Unlock alone in Unlock.
                var shown = new System.Collections.Generic.HashSet<string>();
                run.OnFrame += () =>
                {
                    var box = UnityEngine.Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.CaptainShipUnlockAndRepairUIController>();
                    var state = box?.m_uiModeStateCtrl.GetCurrentUIState()?.StateName;
                    if (state != null)
                    {
                        shown.Add(state + ":" + (box.UnlockButton.gameObject.activeSelf ? "Unlock" : "") + (box.RepairButton.gameObject.activeSelf ? "Repair" : ""));
                    }
                };
                // The input has no job marks: the whole of it (about 60 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("GMClientProtocolReq \"GMCAPTAINSHIPLOST CaptainId 1\" -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HiredCaptainRepairShipReq captain 1 ship 27001 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HiredCaptainUnlockShipReq captain 1 ship 27002 -> 0, ships 27001,27002"));
                }
                Assert.DoesNotContain(run.Logs, line => line.Contains("PushLayer fail"));
                Assert.Equal(new[] { "Repair:Repair", "Unlock:Unlock" }, System.Linq.Enumerable.OrderBy(shown, s => s, System.StringComparer.Ordinal));
                // The ship flies again and its repair took one of the two modules; the unlock took
                // the other and 20 bind money for the one missing.
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var captain = playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(1);
                Assert.False(captain.GetCurrShip().m_needRepair);
                Assert.Equal(0, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 27006));
                Assert.Equal(80UL, playerCtx.GetLBCharacter().GetBindMoney());
            }
        }
    }
}

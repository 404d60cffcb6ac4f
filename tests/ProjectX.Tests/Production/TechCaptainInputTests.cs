using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Production
{
    /// <summary>
    /// README's production captain run: UnityHost with --input
    /// UnityHost/production-captain.input: two captains hired with the GM panel's permits, then
    /// Hull Plating's upgrade screen, its captain chosen in TechUpgradeChooseCaptainUITask; then
    /// Reinforced Frames' prerequisite button opens TechUpgradeSpeedUpUITask on the running upgrade.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TechCaptainInputTests
    {
        [Fact]
        public void TheChosenCaptainWorksOnTheUpgradeAndTheSpeedUpScreenEndsIt()
        {
            using (var run = new StationInputRun("production-captain.input"))
            {
                // The chosen captain as the upgrade screen shows it once the list's Confirm
                // returned there.
                string shownCaptain = null;
                // The captain the upgrade screen showed on its first opening until the list
                // opened, and the best free captain for Hull Plating then.
                string firstShownCaptain = null, bestCaptain = null;
                var listOpened = false;
                run.OnFrame = () =>
                {
                    var name = GameObject.Find("SceneRoot/UIRoot/CommonLayer/QuanPingCommonLayerUIPrefab/UpgradePanel/UpgradePreparePanel/CaptainPanel/DeleteCaptainPanel/Name");
                    var text = name == null ? null : name.GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(text))
                    {
                        shownCaptain = text;
                    }
                    listOpened |= UIManager.Instance?.FindUITaskWithName("TechUpgradeChooseCaptainUITask", true) != null;
                    if (name != null && !listOpened)
                    {
                        var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                        var best = ctx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForTech(30001));
                        firstShownCaptain = text;
                        bestCaptain = best == null ? null : best.GetName();
                    }
                };
                var boxTexts = run.CollectTexts("TextGroup");
                // The input has no job marks: the whole of it (about 60 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var captains = playerCtx.GetLBHiredCaptainManagement().GetCaptainList();
                Assert.Equal(2, captains.Count);
                // The upgrade screen's first opening (no captain in its intent) chose the best
                // free captain already.
                Assert.NotNull(bestCaptain);
                Assert.Equal(bestCaptain, firstShownCaptain);
                lock (run.ServerLog)
                {
                    // The upgrade started with the chosen captain (the names are drawn at random,
                    // so two may be alike); the speed-up screen's item took more than the time
                    // left, so the server gave the level at once.
                    Assert.Contains(captains, c => c.GetName() == shownCaptain
                        && run.ServerLog.Exists(line => line.Contains("TechUpgradeStartReq tech 30001 level 1 captain " + c.GetInstanceId() + " -> 0, ends in 20 s")));
                    Assert.Contains(run.ServerLog, line => line.Contains("TechUpgradeSpeedUpReq tech 30001 item 30003 x1 -> 0"));
                    Assert.Contains(run.ServerLog, line => line.Contains("tech 30001 reaches level 1"));
                }
                // The first slot's item (30001, 60 s) asked first, with the time left and its name;
                // Cancel sent nothing and gave the screen back to the third slot.
                var strings = GameManager.Instance.StringTableManager;
                var question = EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BaseRedeploy_SpeedUpRedeployWithItem);
                var itemName = strings.GetStringInDefaultStringTable(EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(30001).NameStrKey);
                var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(question).Replace(@"\{0}", ".+").Replace(@"\{1}", System.Text.RegularExpressions.Regex.Escape(itemName)) + "$";
                Assert.Contains(boxTexts, text => System.Text.RegularExpressions.Regex.IsMatch(text, pattern));
                Assert.Equal(1, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 30001));
                lock (run.ServerLog)
                {
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("item 30001"));
                }
                // The ended upgrade let its captain go, and the item was used.
                Assert.Equal(1, playerCtx.GetLBTech().GetTechById(30001).GetLevel());
                Assert.Null(playerCtx.GetLBTech().GetUpgradeInfo(30001));
                Assert.DoesNotContain(captains, c => c.IsInStationWorking());
                Assert.Equal(0, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 30003));
            }
        }
    }
}

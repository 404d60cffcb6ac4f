using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 4 of the station as the input runs it: in the item store the supply crates (a usable
    /// box) offer Use; with two in the stack the count picker (CommonItemUseUITask) opens, keeps
    /// its count within 1 and the stack, and its Confirm sends StoreItemUseReq for two: the
    /// server takes the crates and gives the items of their drop row, which the window of what
    /// came (GetOrUnLoadItemWindowUITask) lists; a tap beside the tip of one of them closes it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationItemUseTests
    {
        [Fact]
        public void TwoCratesOpenIntoTheirDropRowsItems()
        {
            using (var run = new StationInputRun())
            {
                var counts = new HashSet<string>();
                var itemsCame = false;
                run.OnFrame = () =>
                {
                    foreach (var text in Object.FindObjectsOfType<UnityEngine.UI.Text>())
                    {
                        var parent = text.transform.parent;
                        if (parent == null)
                        {
                            continue;
                        }
                        if (text.name == "ItemCountText" && parent.name == "ItemCountOperatePanel")
                        {
                            counts.Add(text.text);
                        }
                        itemsCame |= text.name == "CountText" && parent.parent != null && parent.parent.name == "ItemGroup" && text.text == "2";
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(4, out pending), pending);

                // The minus button at 1 leaves 1; the plus button makes it 2, the stack.
                Assert.Contains("1/2", counts);
                Assert.Contains("2/2", counts);
                Assert.DoesNotContain("0/2", counts);
                // The window of what came lists the two repair parts.
                Assert.True(itemsCame);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("StoreItemUseReq slot 2 x2 -> 0, 2 store updates"));
                }
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                Assert.Equal(0, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 22001));
                Assert.Equal(6, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                    // The tap beside the item's tip passed on through the scene's event system (its
                    // raycast finds nothing beneath in the stand-in, which draws nothing).
                    Assert.Contains("[PassAllEventUIController]-事件穿透-PassEvent方法执行结束", run.Logs);
                    // The window loaded the icons of what came (ItemIcon_RepairParts) before showing them.
                    Assert.DoesNotContain(run.Logs, line => line.Contains("GetSpriteFromCache") && line.Contains("is not loaded"));
                }
            }
        }
    }
}

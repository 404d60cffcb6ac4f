using System.Linq;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 3 of the station as the input runs it: after the shop, the mother ship screen's item
    /// store panel opens the item store screen (ItemStoreUITask, ItemStoreUIPrefab with its list
    /// and item panel) on the items the shop and the quest put in the store, one list row each.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationItemStoreTests
    {
        [Fact]
        public void TheMotherShipsItemStorePanelOpensTheStoreOnItsItems()
        {
            using (var run = new StationInputRun())
            {
                string pending;
                Assert.True(run.RunThroughJob(3, out pending), pending);

                Assert.Equal(Task.TaskState.Running, run.FindTask<ItemStoreUITask>(ItemStoreUITask.TaskName).State);
                var counts = Object.FindObjectsOfType<Transform>()
                    .Where(t => t.name == "CountText" && t.parent.name == "CommonItemIconUIPrefab(Clone)"
                        && t.parent.parent.name == "Content" && t.gameObject.activeInHierarchy)
                    .Select(t => t.GetComponent<UnityEngine.UI.Text>().text).OrderBy(text => text).ToArray();
                Assert.Equal(new[] { "2", "4" }, counts);
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
            }
        }
    }
}

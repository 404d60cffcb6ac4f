using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Station
{
    /// <summary>
    /// Job 3 of the station as the input runs it: after the shop, the hangar's item store button
    /// opens the ship's cargo beside the item store (ShipHangarItemStoreUITask): two crates move into
    /// the cargo and back, one at a time, the server moving them between the stores; then the mother
    /// ship screen's item store panel opens the item store screen (ItemStoreUITask, ItemStoreUIPrefab
    /// with its list and item panel) on the items the shop and the quest put in the store, one list
    /// row each; the railgun bought from the shop opens its detail screen (ItemDetailInfoUITask), and
    /// so do the GM panel's rounds, on the ammo's properties.
    /// The store's type tabs are one choice: the weapon tab, tapped again after the material tab, is
    /// the one tab on.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StationItemStoreTests
    {
        private static bool InCargo(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                if (transform.name == "ShipItemStoreListPanel")
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InItemStoreScreen(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                if (transform.name == "ItemStoreListPanelDummy")
                {
                    return true;
                }
            }
            return false;
        }

        private static bool InAmmoProperties(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                if (transform.name == "CommonItemDetailInfoAmmoPropertiesUIPrefab(Clone)")
                {
                    return true;
                }
            }
            return false;
        }

        [Fact]
        public void TheMotherShipsItemStorePanelOpensTheStoreOnItsItems()
        {
            using (var run = new StationInputRun())
            {
                var cargoCounts = new List<string>();
                var detailNames = new List<string>();
                string ammoTechLevel = null;
                // The item store screen's type tabs that are on, in the order they came on.
                var tabs = new List<string>();
                bool twoTabsOn = false;
                run.OnFrame = () =>
                {
                    var on = Object.FindObjectsOfType<UnityEngine.UI.Toggle>().Where(t => t.isOn && t.transform.parent.name == "BigToggleContent"
                        && t.gameObject.activeInHierarchy && InItemStoreScreen(t.transform)).Select(t => t.name).ToArray();
                    twoTabsOn |= on.Length > 1;
                    if (on.Length == 1 && (tabs.Count == 0 || tabs[tabs.Count - 1] != on[0]))
                    {
                        tabs.Add(on[0]);
                    }
                    var name = Object.FindObjectsOfType<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == "ItemName" && t.text != "" && t.gameObject.activeInHierarchy
                        && t.transform.parent.name == "ItemTitleRoot");
                    if (name != null && (detailNames.Count == 0 || detailNames[detailNames.Count - 1] != name.text))
                    {
                        detailNames.Add(name.text);
                    }
                    var techLevel = Object.FindObjectsOfType<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == "ValueText" && t.gameObject.activeInHierarchy
                        && t.transform.parent.name == "TechLevel" && InAmmoProperties(t.transform));
                    ammoTechLevel = techLevel != null ? techLevel.text : ammoTechLevel;
                    var count = Object.FindObjectsOfType<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == "CountText" && t.text != "" && t.gameObject.activeInHierarchy
                        && InCargo(t.transform));
                    if (count != null && (cargoCounts.Count == 0 || cargoCounts[cargoCounts.Count - 1] != count.text))
                    {
                        cargoCounts.Add(count.text);
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(3, out pending), pending);

                // The cargo showed the two crates, then one; the server moved them there and back.
                Assert.Equal(new[] { "2", "1" }, cargoCounts);
                lock (run.ServerLog)
                {
                    Assert.Single(run.ServerLog, line => line.Contains("HangarShipTransformSingleItemFromMSStoreReq hangar 0 store item 1 x2 -> 0"));
                    Assert.Equal(2, run.ServerLog.Count(line => line.Contains("HangarShipTransformSingleItemToMSStoreReq hangar 0 cargo store item 4 x1 -> 0, store item 1")));
                }
                var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                var ship = (LBStaticPlayerShipClient)ctx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0);
                Assert.Empty(ship.GetLBShipItemStore().GetShipStoreItemList());

                // The weapon bought from the shop opened its detail screen (ItemDetailInfoUITask), then
                // the rounds theirs with the ammo's tech level; each Close returned to the store.
                Assert.Equal(new[] { "轨道炮", "轨道炮弹" }, detailNames);
                Assert.Equal("T1", ammoTechLevel);
                Assert.Equal(Task.TaskState.Running, run.FindTask<ItemStoreUITask>(ItemStoreUITask.TaskName).State);
                var counts = Object.FindObjectsOfType<Transform>()
                    .Where(t => t.name == "CountText" && t.parent.name == "CommonItemIconUIPrefab(Clone)"
                        && t.parent.parent.name == "Content" && t.gameObject.activeInHierarchy)
                    .Select(t => t.GetComponent<UnityEngine.UI.Text>().text).OrderBy(text => text).ToArray();
                Assert.Equal(new[] { "2", "4" }, counts);
                // The tabs: all, weapon, ammo, material, the weapon again (on, though it was on before)
                // and the Other tab; never two at once.
                Assert.Equal(new[] { "AllToggle", "WeaponToggle", "AmmoToggle", "MaterialToggle", "WeaponToggle", "QuestItemToggle" }, tabs);
                Assert.False(twoTabsOn);
                lock (run.Logs)
                {
                    Assert.Empty(run.Exceptions);
                }
            }
        }
    }
}

using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's hangar run: UnityHost with --input UnityHost/hangar.input, frame by frame, from the
    /// login screen through the station's menu and mother ship screen into the hangar.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class HangarInputTests
    {
        [Fact]
        public void TheHangarInputShowsTheStarterShipsPropertiesFitsAndUnfitsAWeaponThroughTheFittingScreensReloadsItsAmmoLoadsTheCargoUnpacksASecondShipShowsItsRepairerAndFitsAndUnfitsAMiddleSlot()
        {
            using (var run = new StationInputRun("hangar.input"))
            {
                UITaskBase hangar = null;
                UITaskBase fitting = null;
                var root = "SceneRoot/UIRoot/ShipHangarUILayer/ShipHangarUIPrefab/";
                string shipNameText = null, cpuText = null, powerText = null, armorText = null, fittingTitle = null;
                string unpackedShipName = null, repairerName = null, repairerEnergy = null;
                var renamedShown = false;
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                // The ammo reload screen's rows' counts (AmmoInfo/ProgressBar/AmmoNumberText).
                var reloadCounts = run.CollectTexts("ProgressBar");
                // The list's empty and locked rows that showed a ship's name or icon.
                var emptyRowsWithAShip = new System.Collections.Generic.HashSet<string>();
                // The fitting list with the ranked weapon 30001 (T1) and no filter
                // chosen, the filter panel open, its T1 leaving the railgun alone, and T1 again.
                var listField = typeof(WeaponEquipSetUITask).GetField("m_cachedItemStoreItemList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                var panelPath = "SceneRoot/UIRoot/WeaponEquipSetUILayer/WeaponEquipSetUIPrefab/FilterPanelDummy/ItemFilterPanelUIPrefab(Clone)";
                bool rankedListed = false, panelShown = false, rankedFilteredOut = false, rankedBack = false;
                // The ship features tip, hidden at the hangar's opening, shown by the
                // Features button and hidden by it again.
                bool featuresShown = false, featuresClosed = false;
                run.OnFrame += () =>
                {
                    var features = GameObject.Find("SceneRoot/UIRoot")?.transform.Find("ShipHangarUILayer/ShipHangarUIPrefab/ShipFeaturesTipWindow");
                    featuresClosed |= features != null && featuresShown && !features.gameObject.activeSelf;
                    featuresShown |= features != null && features.gameObject.activeSelf;
                    foreach (var row in UnityEngine.Object.FindObjectsOfType<HangarShipListItemUIController>())
                    {
                        if (row.m_stateCtrl.GetCurrentUIState() != null && row.m_currItemState != HangarShipListItemUIController.HangarShipListItemState.ShipInfo
                            && ((row.ShipName.gameObject.activeSelf && row.ShipName.text != "") || (row.ShipIcon.gameObject.activeSelf && row.ShipIcon.sprite != null)))
                        {
                            emptyRowsWithAShip.Add(row.GetItemIndex() + " " + row.m_currItemState + ": " + row.ShipName.text);
                        }
                    }
                    // The hangar as it was left before the middle slot's part (its GM item).
                    bool middleSlotPart;
                    lock (run.ServerLog)
                    {
                        middleSlotPart = run.ServerLog.Exists(line => line.Contains("GMADDITEM ItemType 2 ConfigId 24001"));
                    }
                    if (!middleSlotPart)
                    {
                        // The ship panel's name before the rename, and the renamed one.
                        var panelShipName = GameObject.Find(root + "ShipInfoPanelRoot/ShipInfoPanel/ShipNameText")?.GetComponent<Text>().text;
                        renamedShown |= panelShipName == "Dawn Runner";
                        unpackedShipName = panelShipName != null && panelShipName != "Dawn Runner" ? panelShipName : unpackedShipName;
                        repairerName = GameObject.Find(root + "ShipUniqueWeaponEquipTipWindows/RepairerInfo/NameText")?.GetComponent<Text>().text ?? repairerName;
                        repairerEnergy = GameObject.Find(root + "ShipUniqueWeaponEquipTipWindows/RepairerInfo/InfoGroup/Start/StartENText/ValueText")?.GetComponent<Text>().text ?? repairerEnergy;
                    }
                    var equip = UIManager.Instance?.FindUITaskWithName(WeaponEquipSetUITask.TaskName);
                    if (equip != null && equip.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !equip.IsAnyPipeLineRuning())
                    {
                        var listed = ((System.Collections.Generic.List<EllaLio.ProjectX.Common.Client.ILBStoreItemClient>)listField.GetValue(equip))
                            .ConvertAll(item => item.GetConfigInfo<EllaLio.ConfigData.ConfigDataWeaponInfo>()?.ID ?? 0);
                        var open = GameObject.Find(panelPath)?.GetComponent<ItemFilterUIController>().IsFilterPanelShow() == true
                            && GameObject.Find(panelPath + "/SortPanel/RankGroup/T1")?.activeInHierarchy == true;
                        panelShown |= open;
                        rankedListed |= !open && listed.Contains(30001);
                        rankedFilteredOut |= open && listed.Contains(23001) && !listed.Contains(30001);
                        rankedBack |= open && rankedFilteredOut && listed.Contains(30001);
                    }
                    hangar = UIManager.Instance?.FindUITaskWithName(ShipHangarUITask.TaskName);
                    fitting = fitting ?? UIManager.Instance?.FindUITaskWithName(WeaponEquipSetUITask.TaskName);
                    if (fittingTitle == null && fitting != null && fitting.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !fitting.IsAnyPipeLineRuning())
                    {
                        fittingTitle = GameObject.Find("SceneRoot/UIRoot/WeaponEquipSetUILayer/WeaponEquipSetUIPrefab/ItemStoreListPanel/TitleText").GetComponent<Text>().text;
                    }
                    if (fitting == null && hangar != null && hangar.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running && !hangar.IsAnyPipeLineRuning())
                    {
                        // The hangar as the user sees it before the slot is tapped.
                        shipNameText = GameObject.Find(root + "ShipInfoPanelRoot/ShipInfoPanel/ShipNameText")?.GetComponent<Text>().text;
                        cpuText = GameObject.Find(root + "ShipDetailInfoPanel/ShipRadarChart/CPUandPower/CPU/NumberText")?.GetComponent<Text>().text;
                        powerText = GameObject.Find(root + "ShipDetailInfoPanel/ShipRadarChart/CPUandPower/Power/NumberText")?.GetComponent<Text>().text;
                        armorText = GameObject.Find(root + "ShipDetailInfoPanel/ShipDetail/ValueTexts/ArmorValueText")?.GetComponent<Text>().text;
                    }
                };
                // The input takes about 115 s here.
                string pending;
                // The detail panel's radar chart (its axes: attack, range, defence,
                // speed, energy) with the attack figure beside it.
                var charts = new System.Collections.Generic.HashSet<string>();
                run.OnFrame += () =>
                {
                    var chart = GameObject.Find(root + "ShipDetailInfoPanel/ShipRadarChart/RadarChart")?.GetComponent<UIRadarChart>();
                    if (chart != null && chart.gameObject.activeInHierarchy && chart.values.Length == 5)
                    {
                        charts.Add(GameObject.Find(root + "ShipDetailInfoPanel/ShipRadarChart/AttackOrMining/ValueText").GetComponent<Text>().text + ": " + string.Join(" ", chart.values));
                    }
                };
                Assert.True(run.RunThroughJob(99, out pending), pending);
                Assert.IsType<ShipHangarUITask>(hangar);
                // Each axis places the ship's figure among the ship ability levels (none, and the most
                // a shipped ship has): the defence figure reads 0 and its axis is empty, the range,
                // speed and energy at the most; no chart is full whatever the figures.
                Assert.Contains(charts, chart => chart.EndsWith(" 1 0 1 1"));
                Assert.DoesNotContain(charts, chart => chart.EndsWith(": 1 1 1 1 1"));
                // The attack is the ship's DPS by each weapon row's hit rate: the
                // normal attack's alone, and more with the railgun, its axis growing with it.
                var attacks = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(charts, chart => int.Parse(chart.Split(':')[0])));
                Assert.True(int.Parse(attacks[0].Split(':')[0]) > 0 && float.Parse(attacks[0].Split(' ')[1]) > 0, attacks[0]);
                Assert.True(float.Parse(attacks[attacks.Count - 1].Split(' ')[1]) > float.Parse(attacks[0].Split(' ')[1]), string.Join(", ", attacks));
                Assert.True(featuresShown && featuresClosed);
                Assert.Empty(emptyRowsWithAShip);
                // The list holds the starter ship (ConfigDataSpaceShipInfo 100101), selected: its
                // info panel shows the name from the ship's row.
                var shipRow = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(100101);
                Assert.Equal(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipRow.NameStrKey), shipNameText);
                // Its properties, as the ship formulas compute them from the ship's row: CPU and
                // power used/max (the normal attack railgun 200101 uses its share), and the armor (no
                // character gain applies to it).
                var railgun = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(200101);
                Assert.Equal(railgun.CPUCost + "/" + shipRow.CPUMax, cpuText);
                Assert.Equal(railgun.PowerCost + "/" + shipRow.PowerMax, powerText);
                Assert.Equal(shipRow.ArmorMax.ToString(), armorText);
                // The empty first high slot opened the fitting screen on the weapons.
                Assert.IsType<WeaponEquipSetUITask>(fitting);
                Assert.Equal(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                        EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable((int)EllaLio.ConfigData.StringTableId.StringTableId_WeaponEquipSetTitle_HighSlot).ValueStrKey),
                    fittingTitle);
                lock (run.ServerLog)
                {
                    // The station's prepare reloaded the current ship's ammo.
                    Assert.Contains(run.ServerLog, line => line.Contains("AutoReloadAmmoReq hangar 0 -> 0"));
                    // Its Confirm fitted the GM panel's weapon into the slot, and the fitted weapon's
                    // Unload took it off again.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipAddWeaponEquip2SlotReq hangar 0 high slot 0 store item 1 -> 0, fitted"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipRemoveWeaponEquip2SlotReq hangar 0 high slot 0 -> 0"));
                    // The weapon was fitted again with no rounds held, and the ammo reload screen's
                    // reload button filled its clip (0 of 10) from the GM panel's ammo.
                    Assert.Equal(2, run.ServerLog.FindAll(line => line.Contains("HangarShipAddWeaponEquip2SlotReq hangar 0 high slot 0 store item 1 -> 0, fitted")).Count);
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipSetAmmoReq hangar 0 [slot 0 to 10] -> 0"));
                    // The hangar's item store put two of the rounds left (store slot 3) into the ship's cargo.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipTransformSingleItemFromMSStoreReq hangar 0 store item 3 x2 -> 0"));
                    // The assign screen's Choose unpacked the GM panel's ship item into the second
                    // hangar, and nothing was sent for the Choose before a ship was chosen.
                    Assert.Single(run.ServerLog, line => line.Contains("HangarUnpackShipReq"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarUnpackShipReq hangar 1 ship item") && line.Contains("-> 0, ship 23001"));
                    // The GM panel's shield hardener went into the second middle slot, and its Unload
                    // took it off again.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipAddWeaponEquip2SlotReq hangar 0 middle slot 1 store item") && line.Contains("-> 0, fitted"));
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipRemoveWeaponEquip2SlotReq hangar 0 middle slot 1 -> 0"));
                }
                // The reload screen's row read 0/10, and 0+10/10 after the reload button.
                Assert.Contains("0/10", reloadCounts);
                Assert.Contains("0<color=#fc7a00ff>+10</color>/10", reloadCounts);
                // The hardener is back in the item store, on no ship.
                var store = ((EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext).GetLBItemStore();
                Assert.Equal(1, store.GetMSStoreItemCountById(EllaLio.ConfigData.StoreItemType.StoreItemType_Equip, 24001));
                // That Choose was refused with the client's tip (ErrCodeStoreItemNotSelectItem).
                var loader = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader as EllaLio.ConfigData.ClientConfigDataLoader;
                Assert.Contains(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                    loader.GetConfigDataErrorCodeTip(EllaLio.ProjectX.Common.ErrorCode.ErrCodeStoreItemNotSelectItem).ValueStrKey), tips);
                // The ammo reload button with no weapon fitted was refused with the hangar's tip (StringTable 167).
                Assert.Contains(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                    loader.GetConfigDataStringTable(167).ValueStrKey), tips);
                // The hangar shows the unpacked ship (its name from ship 23001's row), after the
                // client's own unpack (LogicBlockShipHangarsClient.UnpackShipFromItemStore) found it.
                var newShipRow = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(23001);
                Assert.Equal(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(newShipRow.NameStrKey),
                    unpackedShipName);
                // Its Repair button showed the ship's default repairer (the row's
                // DefaultRepairerEquipConfId): the equipment's name and launch energy.
                var repairer = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(newShipRow.DefaultRepairerEquipConfId);
                Assert.Equal(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(repairer.NameStrKey),
                    repairerName);
                Assert.Equal(repairer.LaunchEnergyCost.ToString(), repairerEnergy);
                // The rename: the name longer than ConfigableConst 130 was refused with the hangar's
                // tip (ErrorCodes.ShipName_ShipNameLengthError) and never sent; the short one renamed
                // the second hangar's ship, on the server, in the client and on the ship panel; the
                // input's gone line waits for the rename panel to close.
                Assert.Contains(EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                    loader.GetConfigDataErrorCodeTip((int)EllaLio.ProjectX.Common.ErrorCodes.ShipName_ShipNameLengthError).ValueStrKey), tips);
                lock (run.ServerLog)
                {
                    Assert.Single(run.ServerLog, line => line.Contains("HangarShipChangeNameReq"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("HangarShipChangeNameReq hangar 1 \"Dawn Runner\" -> 0"));
                }
                var playerCtx = (EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
                Assert.Equal("Dawn Runner", playerCtx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(1).GetShipDataContainer().GetShipName());
                Assert.True(renamedShown);
                // The ranked weapon was listed with the hangar's filters (every flag: none chosen), the
                // filter panel opened (its Show, the buttons' Select/Unselect, the button's Up), T1 took
                // the weapon out and left the unranked railgun, and T1 again brought it back.
                Assert.True(rankedListed);
                Assert.True(panelShown);
                Assert.True(rankedFilteredOut);
                Assert.True(rankedBack);
                Assert.DoesNotContain(run.Logs, line => System.Text.RegularExpressions.Regex.IsMatch(line,
                    @"CommonUIStateController (ItemFilterPanelUIPrefab\(Clone\)|SortPanel|SortButton|All|T\d|R\d|[SMLN]|QualityBgImage) has no state"));
                // Its tap showed its detail (the sub rank S1's row, ConfigDataSubRankInfo, and the
                // detail's state) and Confirm fitted it into the second high slot.
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipAddWeaponEquip2SlotReq hangar 0 high slot 1 store item") && line.Contains("-> 0, fitted"));
                }
                Assert.Equal(30001, ((EllaLio.ProjectX.Common.Client.LBStaticPlayerShipClient)playerCtx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0)).GetLBWeaponEquip().GetHighSlotGroup(1).GetItemConfId());
            }
        }
    }
}

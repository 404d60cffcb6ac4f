using System;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Flag ships: UnityHost/guild-flagship.input founds a guild, deploys Alpha's headquarters
    /// and flag ship hangar, and the guild panels' flag ship panel opens the hangar
    /// (GuildFlagShipHangarUITask); a slot's assignment screen refuses the rank 2 flag ship for a
    /// rank 1 slot, puts the rank 1 ship in (after the hangar's lock), fuels it from the guild store
    /// (the fuel screen), the pack button takes it out again, the hangar list switches to Epsilon's
    /// hangar, and the panel's log button lists both (GuildFlagShipOptLogUITask), whose Close leaves the
    /// station's menu button answering. The guild star map
    /// lists the deployed hangar once and places it without an error.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildFlagShipTests
    {
        [Fact]
        public void TheHangarPutsAFlagShipInAndTakesItOutAndTheLogListsBoth()
        {
            using (var run = new StationInputRun("guild-flagship.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var logs = run.CollectTexts("ContentGroup");
                var hangarTitles = run.CollectTexts("GuildShipHangarUIPrefab");
                // The most hangar rows the guild star map's building list showed at once.
                int hangarRows = 0;
                run.OnFrame += () =>
                {
                    var layer = GameObject.Find("StarMapForGuildUILayer");
                    if (layer != null)
                    {
                        int rows = 0;
                        foreach (var text in layer.GetComponentsInChildren<Text>())
                        {
                            if (text.name == "BuildingNormalStateNameText" && text.text.Contains("旗舰机库"))
                            {
                                rows++;
                            }
                        }
                        hangarRows = Math.Max(hangarRows, rows);
                    }
                };
                // The assignment screen's item panel on a flag ship: each shield resist row's bar
                // is filled to the value its text shows.
                var resistRows = new System.Collections.Generic.HashSet<string>();
                run.OnFrame += () =>
                {
                    foreach (var info in UnityEngine.Object.FindObjectsOfType<EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoUIController>())
                    {
                        var rows = info.transform.Find("DetailInfoGroup/MessageShipGroup/DamageCompose");
                        if (rows == null || !rows.gameObject.activeInHierarchy)
                        {
                            continue;
                        }
                        foreach (Transform row in rows)
                        {
                            var text = row.Find("ValueText").GetComponent<Text>().text;
                            if (text != "")
                            {
                                resistRows.Add(row.name + " " + text + " " + EllaLio.ProjectX.Runtime.UI.StringFormatUtil.ConvertFloatToPercentageString(row.Find("ProgressBar").GetComponent<Image>().fillAmount));
                            }
                        }
                    }
                };
                string pending;
                Assert.True(run.RunThroughJob(5, out pending), pending);
                Assert.NotEmpty(resistRows);
                Assert.All(resistRows, row => Assert.Equal(row.Split(' ')[1], row.Split(' ')[2]));
                Assert.Equal(1, hangarRows);
                Assert.DoesNotContain(run.Exceptions, e => e.Contains("same key"));
                Assert.Contains("该舰位不能停放这一科技等级的旗舰", tips);
                // The pack before the unpack's end is refused by the client (-3049, its tip row).
                Assert.Contains("旗舰尚未完成解封，请稍后再试", tips);
                Assert.Single(run.ServerLog, line => line.Contains("GuildFlagShipHangarPackShipReq"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFlagShipHangarListReq -> 0, 2 hangars, solar system 1001 level 1 with 0 ships, solar system 25003 level 1 with 0 ships"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFlagShipHangarLockingReq lock -> 0"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildFlagShipHangarUnpackShipReq") && line.EndsWith("-> 0, ship 34701 from store item 0"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildFlagShipHangarPackShipReq") && line.EndsWith("-> 0, ship 34701 packed into store item 0 (1)"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildFlagShipOptLogInfoReq after 0 -> 0, 2 entries, GuildFlagShipOptLogType_PackShip 34701, GuildFlagShipOptLogType_UnpackShip 34701"));
                // The empty name is refused by the client, "Aurora" names the ship.
                Assert.Contains("名字不能为空", tips);
                Assert.Single(run.ServerLog, line => line.Contains("GuildFlagShipRenameReq"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildFlagShipRenameReq") && line.EndsWith("slot 1 \"Aurora\" -> 0"));
                // The fuel screen's full button asks more than the store's 60 (its tip),
                // and Confirm puts the 60 into the ship.
                Assert.Contains("军团仓库中的燃料不足以加满旗舰", tips);
                Assert.Contains(run.ServerLog, line => line.Contains("GuildFlagShipHangarShipSupplementFuelReq") && line.EndsWith("slot 1 +60 -> 0"));
                // The hangar list's Epsilon row switches the hangar to Epsilon's.
                Assert.Contains("艾普西隆旗舰机库", hangarTitles);
                Assert.Contains("Nova Reyes将星辰号放入了旗舰机库", logs);
                Assert.Contains("Nova Reyes将星辰号打包回军团仓库", logs);
            }
        }
    }
}

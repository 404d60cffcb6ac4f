using System;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// A guild action started: UnityHost/guild-action.input founds a guild, takes Gamma, Alpha, Epsilon,
    /// Delta and 200 information points from the GM panel; the guild star map opens on Gamma, its switch list
    /// ignores Gamma's own row, shows Delta, whose
    /// occupy war button is refused with its tip (closed to player sovereignty; StringTable 832), and
    /// chooses Epsilon, whose action button opens GuildActionUITask; the elite invasion (300 points) is refused by the client, the
    /// pirate invasion (100) starts and the Underway tab shows it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class GuildActionInputTests
    {
        [Fact]
        public void AHeldSystemsActionIsRefusedWithoutItsInformationPointsAndStartedWithThem()
        {
            using var run = new StationInputRun("guild-action.input");
            var tips = run.CollectTexts("TipWindowTextItem(Clone)");
            var systems = run.CollectTexts("SolarSystemInfoPanel");
            // Whether the issue hint was open once the action was started.
            bool hintOpenAfterCreate = false;
            run.OnFrame += () =>
            {
                lock (run.ServerLog)
                {
                    hintOpenAfterCreate |= Object.FindObjectOfType<EllaLio.ProjectX.Runtime.UI.GuidActionIssueHintUIController>() != null
                        && run.ServerLog.Exists(line => line.Contains("GuildActionCreateReq 34801 solar system 25003 -> 0"));
                }
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            Assert.False(hintOpenAfterCreate);

            Assert.Contains("军团情报点不足，无法发布该行动", tips);
            Assert.Contains("该星系不允许占领", tips);
            // Each map open asked for the bare path while no system's template (0) had its skybox row.
            lock (run.Logs) { Assert.DoesNotContain("ResourceManager can not find asset Assets/GameProject/RuntimeAssets/", run.Logs); }
            lock (run.ServerLog)
            {
                Assert.Contains(run.ServerLog, line => line.EndsWith("GuildCurrencyInfoReq -> 0, trade money 0, information points 200"));
                Assert.DoesNotContain(run.ServerLog, line => line.Contains("GuildActionCreateReq 34802"));
                Assert.Single(run.ServerLog, line => line.Contains("GuildSolarSystemBasicInfoReq solar system 25001 -> 0"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildSolarSystemBasicInfoReq solar system 25002 -> 0"));
                Assert.Contains(run.ServerLog, line => line.Contains("GuildActionCreateReq 34801 solar system 25003 -> 0, action 1 until ") && line.EndsWith(", 100 information points"));
            }
            var shown = Array.ConvertAll(Object.FindObjectsOfType<Text>(), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("Galaxy/NameText: 艾普西隆", shown);
            Assert.Contains("GuildActionQuestItemPrefab(Clone)(Clone)/NameText: 海盗入侵", shown);
            Assert.Contains("StrikeButton/Text: 立即前往", shown);
            Assert.Contains("伽马", systems);
            Assert.Contains("德尔塔", systems);
            // The guild star map opened on Gamma; its switch list held the four systems and chose Epsilon.
            var listed = Array.ConvertAll(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(true), text => text.transform.parent.name + "/" + text.name + ": " + text.text);
            Assert.Contains("SwitchGuildSolarSystemItemUIPrefab/SolarSystemNameText: 阿尔法", listed);
            Assert.Contains("SwitchGuildSolarSystemItemUIPrefab/SolarSystemNameText: 艾普西隆", listed);
        }
    }
}

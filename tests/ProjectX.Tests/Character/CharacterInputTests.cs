using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Character
{
    /// <summary>
    /// README's character run: character.input from the login screen through the menu's character
    /// window (its info and the player's id), the property points, the skills, the level up's
    /// tips and the chip schemes and chips, each screen through its own buttons.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CharacterInputTests
    {
        private static readonly string[] Screens =
        {
            "CharacterInfoUITask", "PlayerIDUITask", "CharacterPropertyAddUITask", "CharacterClearPropertyPointsUITask",
            "CharacterSkillUITask", "CharacterSkillDetailInfoUITask", "CommanderLevelUpTipsUITask",
            "CharacterChipSwitchOrUnlockSchemeConfirmUITask", "CharacterChipSetUITask",
        };

        [Fact]
        public void TheCharacterScreensSpendPointsLearnSkillsShowTheLevelUpAndSetAChip()
        {
            using var run = new StationInputRun("character.input");
            var shown = new HashSet<string>();
            string levelBefore = null, levelAfter = null;
            // The chip scheme labels each text showed: the scheme label, the implant title, the
            // unlock and switch windows' scheme names.
            var schemeTexts = new HashSet<string>();
            var pages = new HashSet<string>();
            var tips = new HashSet<string>();
            // The panels the input opens and closes, seen shown and then hidden.
            var panels = new[]
            {
                "CharacterUILayer/CharacterUIPrefab/CrimeLVInfoUIPanel",
                "CharacterSkillDetailInfoUILayer/CharacterSkillDetailInfoUIPrefab/CharacterDetailPanel/EffectDetailPanel",
                "CharacterUILayer/CharacterUIPrefab/CharacterBasicInfoPanelRoot/CharacterBasicInfoPanelUIPrefab(Clone)/ImplantGroup",
                "CharacterChipInfoLayer/ChipSlotInfoUIPrefab",
            };
            var panelsShown = new HashSet<string>();
            var panelsClosed = new HashSet<string>();
            // The skill detail's mode and whether its Learn showed.
            var learn = new HashSet<string>();
            // The skill overview's category bars: none filled with NaN (a category with no skill
            // tree had 0 of 0 levels).
            bool nanBar = false;
            run.OnFrame = () =>
            {
                var overview = Object.FindObjectOfType<CharacterSkillOverViewUIController>();
                if (overview != null)
                {
                    nanBar |= new[] { overview.WeaponProgressBar, overview.DefenseProgressBar, overview.EngineeringProgressBar, overview.DrivingProgressBar }.Any(bar => float.IsNaN(bar.fillAmount));
                }
                var detail = Object.FindObjectOfType<CharacterSkillDetailInfoUIController>();
                var mode = detail?.m_panelModeStateCtrl.GetCurrentUIState();
                if (mode != null)
                {
                    learn.Add(mode.StateName + " " + detail.m_learnButton.gameObject.activeSelf);
                }
                foreach (var path in panels)
                {
                    var panel = GameObject.Find("SceneRoot/UIRoot")?.transform.Find(path);
                    if (panel != null && panel.gameObject.activeSelf)
                    {
                        panelsShown.Add(path);
                    }
                    else if (panel != null && panelsShown.Contains(path))
                    {
                        panelsClosed.Add(path);
                    }
                }
                var page = OverviewPage();
                if (page != null)
                {
                    pages.Add(page);
                }
                foreach (var name in Screens)
                {
                    var task = UIManager.Instance?.FindUITaskWithName(name);
                    if (task != null && task.State == Task.TaskState.Running)
                    {
                        shown.Add(name);
                    }
                }
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    var group = text.transform.parent;
                    if (text.name == "NumberText" && text.text != "" && group != null && group.parent != null && group.parent.name == "LevelGroup")
                    {
                        levelBefore = group.name == "PreGroup" ? text.text : levelBefore;
                        levelAfter = group.name == "AftGroup" ? text.text : levelAfter;
                    }
                    if (group != null && group.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                    if (text.text != "" && group != null && (group.name == "SchemeGroup" || text.name == "TitleSelf"
                        || text.name == "DeblockingText" || group.name == "CutPagingGroup"))
                    {
                        schemeTexts.Add(text.name + " " + text.text);
                    }
                }
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);

            Assert.Equal(Screens, Screens.Where(shown.Contains));
            Assert.Equal(panels, panels.Where(panelsClosed.Contains));
            // Rapid Fire at its top level without Learn, Gunnery below its top with it.
            Assert.Equal(new[] { "Full False", "Normal True" }, learn.OrderBy(t => t));
            Assert.False(nanBar);
            // One's own page shows its own buttons and free points, none for another player.
            Assert.Equal(new[] { "Self: SkillButton DrivingLicenseButton AchievementButton KillRecordButton PointGroup" }, pages);
            lock (run.ServerLog)
            {
                // Three points of the three free ones (the fourth was refused by the client), and
                // the clear without its item refused by the server.
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharBasicPropertiesAddReq ids [142,143] counts [2,1] -> 0, free points 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharBasicPropertiesClearReq -> -163"));
                // Rapid Fire before Gunnery refused (-169), Gunnery, then Rapid Fire which needs it;
                // Gunnery's level 2 (no bind money) was refused by the client and never sent.
                Assert.Equal(3, run.ServerLog.FindAll(line => line.Contains("CharSkillLearnReq")).Count);
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharSkillLearnReq skill 26002 level 1 -> -169, bind money 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharSkillLearnReq skill 26002 level 1 -> 0, bind money 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("experience +1500, level 2"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharChipSchemeUnlockReq -> 0, trade money 500 paid, 500 left"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharChipSchemeSwithReq scheme 1 -> 0"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharChipSetReq store slot 1 into chip slot 0 -> 0, chip 26001"));
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharChipUnSetReq chip slot 0 -> 0"));
                // With the GM panel's reset item the clear goes through: level 2's 6 points back.
                Assert.Contains(run.ServerLog, line => line.EndsWith("CharBasicPropertiesClearReq -> 0, free points 6, bind money 0"));
            }
            // The locked chip slots tip the level that opens them, not a guild fleet text.
            Assert.Contains("角色等级达到10级后解锁", tips);
            Assert.Contains("角色等级达到20级后解锁", tips);
            Assert.Equal("1", levelBefore);
            Assert.Equal("2", levelAfter);
            // The labels put the scheme's numeral after StringTableId 153/154's noun.
            Assert.Equal(new[] { "Text 方案 I", "Text 方案 II", "TitleSelf 方案 II", "DeblockingText 方案II", "SchemeOneText 方案I", "SchemeTwoText 方案II" }.OrderBy(t => t), schemeTexts.OrderBy(t => t));
        }

        /// <summary>
        /// The character window overview's page state and what its ButtonGroup and point group
        /// show ("Self: SkillButton ... PointGroup"); null while no page state is set.
        /// </summary>
        internal static string OverviewPage()
        {
            var overview = Object.FindObjectsOfType<CharacterOverviewInfoUIController>().FirstOrDefault();
            var state = overview?.m_modeStateCtrl.GetCurrentUIState();
            if (state == null)
            {
                return null;
            }
            var shown = overview.m_modeStateCtrl.transform.Cast<Transform>().Where(button => button.gameObject.activeSelf).Select(button => button.name).ToList();
            if (overview.m_propertyPointText.transform.parent.gameObject.activeSelf)
            {
                shown.Add("PointGroup");
            }
            return state.StateName + ": " + string.Join(" ", shown);
        }
    }
}

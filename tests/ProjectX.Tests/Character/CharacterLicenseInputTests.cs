using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Character
{
    /// <summary>
    /// README's licence run: character.license.input (StationInputRun) from the login screen to the
    /// character window's licence button, NEF's licences, the destroyer's check refused, the
    /// frigate's exam started, struck for and passed, then the destroyer's check opened after docking.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CharacterLicenseInputTests
    {
        [Fact]
        public void TheCharacterLicenseInputRefusesTheLockedDestroyerThenPassesTheFrigateExam()
        {
            using var run = new StationInputRun("character.license.input");
            var tips = run.CollectTexts("TipWindowTextItem(Clone)");
            var checkTexts = run.CollectTexts("CheckQuestInfo");
            // The rank toggles T1-T3 are one choice: T3 tapped turns T1 off, and T1 tapped then
            // brings its licences back (the input's next lines wait for them).
            bool t3On = false, t1AndT3On = false;
            run.OnFrame += () =>
            {
                var on = new HashSet<string>();
                foreach (var toggle in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Toggle>())
                {
                    if (toggle.isOn) on.Add(toggle.name);
                }
                t3On |= on.Contains("T3Toggle");
                t1AndT3On |= on.Contains("T1Toggle") && on.Contains("T3Toggle");
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);
            Assert.True(t3On);
            Assert.False(t1AndT3On);

            // The destroyer's check was refused by the client (its licence needs the frigate's
            // first level): only the frigate's exam reached the server.
            Assert.Contains("请先获得护卫舰执照 I。", tips);
            // Each check screen shows its exam's text: the frigate's, then the destroyer's.
            Assert.Contains("驾驶护卫舰飞完考试航线。", checkTexts);
            Assert.Contains("驾驶驱逐舰飞完考试航线。", checkTexts);
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog, line => line.Contains("DrivingAssessmentStartReq"));
                Assert.Contains(run.ServerLog, line => line.Contains("DrivingAssessmentStartReq skill 26010 level 1 -> 0, exam quest 26010"));
                Assert.Contains(run.ServerLog, line => line.Contains("driving licence skill 26010 exam passed -> 0, level 1"));
            }
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(1, playerCtx.GetLBDrivingLicense().GetDrivingLicense(26010).GetLevel());
            // The exam quest's reward, shown on the check screen, came with the pass: 200 bind money.
            Assert.Equal(200UL, playerCtx.GetLBCharacter().GetBindMoney());
        }
    }
}

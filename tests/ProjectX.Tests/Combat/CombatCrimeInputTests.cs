using System;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// README's crime run: combat.crime.input from the login screen through the undock to the
    /// police ship, whose normal attack asks first (CrimePromptUITask): Cancel sends nothing,
    /// Confirm sends the lock, and the illegal attack makes the character a criminal, which the
    /// self info panel's crime flag shows.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatCrimeInputTests
    {
        [Fact]
        public void AttackingThePoliceShipAsksFirstAndOnConfirmLocksItAndMakesTheCharacterACriminal()
        {
            using var run = new StationInputRun("combat.crime.input");
            ClientSpaceShip target = null;
            bool? targetLegal = null;
            bool criminalBeforeLock = false;
            int promptsShown = 0, sentWhilePrompted = 0;
            var prompted = false;
            ProjectXPlayerContext ctx = null;
            string flagDetailTitle = null, flagDetailTime = null;
            run.OnFrame = () =>
            {
                var flagDetail = UIManager.Instance?.FindUITaskWithName(SolarSystemTargetPvpFlagDetailInfoUITask.TaskName);
                if (flagDetail != null && flagDetail.State == Task.TaskState.Running)
                {
                    var panel = UnityEngine.Object.FindObjectOfType<SolarSystemTargetPvpFlagDetailInfoUIController>();
                    flagDetailTitle = panel.CrimeStateTitleText.text;
                    flagDetailTime = panel.CrimeStateOutTimeText.text;
                }
                ctx = EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext as ProjectXPlayerContext;
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask") as SolarSystemUITask;
                int sent;
                lock (run.ServerLog)
                {
                    sent = run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq")).Count;
                }
                if (screen != null && screen.State == Task.TaskState.Running && ctx.SelfShip != null)
                {
                    target = screen.GetCurrSelectedTargetItemUIInfo()?.SpaceObj as ClientSpaceShip ?? target;
                    if (target != null && targetLegal == null)
                    {
                        targetLegal = ctx.SelfShip.GetLBPVP().Islegal4AttackTarget(target);
                    }
                    criminalBeforeLock |= sent == 0 && ctx.SelfShip.GetLBPVP().IsCriminal();
                }
                var prompt = UIManager.Instance?.FindUITaskWithName("CrimePromptUITask");
                var showing = prompt != null && prompt.State == Task.TaskState.Running;
                if (showing && !prompted)
                {
                    promptsShown++;
                }
                prompted = showing;
                if (showing)
                {
                    sentWhilePrompted = Math.Max(sentWhilePrompted, sent);
                }
            };
            Assert.True(run.RunThroughJob(99, out var pending), pending);

            // The selected target is the police ship (monster 24003, Swat), which the rules protect.
            Assert.NotNull(target);
            Assert.True(target.IsNpcPolice());
            Assert.False(targetLegal);
            // The normal attack asked twice; nothing reached the server while the prompt was up
            // (the first one was cancelled), and the confirm sent the one lock.
            Assert.Equal(2, promptsShown);
            Assert.Equal(0, sentWhilePrompted);
            lock (run.ServerLog)
            {
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq")));
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("FightOperationCmdReq LockTarget " + target.ObjId + " -> locked npc ship (monster 24003)")));
                Assert.Single(run.ServerLog.FindAll(line => line.Contains("illegal attack, Nova Reyes is a criminal until")));
            }
            // The lock made the character a criminal (none before it), on the own ship (its
            // ResetJustCrime sync event) and in the character's PVP info (PlayerPVPInfoUpdateNtf);
            // the input's last line waited for the self info panel's JustCrime flag.
            Assert.False(criminalBeforeLock);
            Assert.True(ctx.SelfShip.GetLBPVP().IsJustCriminal());
            Assert.Equal(UICrimeStateDefine.JustCrime, SolarSystemUIHelper.GetCrimeStateName(ctx.SelfShip));
            Assert.True(ctx.GetLBCharacterPVP().IsJustCrime());
            Assert.Contains(run.Logs, line => line.Contains("OnPlayerPVPInfoUpdateNtf CriminalLevel:0 IsJustCrime:True"));
            // The self info panel's crime flag opened its detail: the JustCrime title and the
            // countdown to the crime's end (ConfigableConst 99, 300 s, less the seconds since).
            Assert.Equal(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_CrimeState_JustCrimeTitle), flagDetailTitle);
            Assert.Matches("^4:[0-5][0-9]$", flagDetailTime);
        }
    }
}

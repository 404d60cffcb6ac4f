using System;
using System.Collections.Generic;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// README's crime run: UnityHost with --input UnityHost/combat.crime.input, frame by frame,
    /// from the login screen through the undock to the police ship, whose normal attack asks first
    /// (CrimePromptUITask): Cancel sends nothing, Confirm sends the lock.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class CombatCrimeInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public CombatCrimeInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        [Fact]
        public void AttackingThePoliceShipAsksFirstAndSendsTheLockOnlyOnConfirm()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "combat.crime.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "combat.crime.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            ClientSpaceShip target = null;
            bool? targetLegal = null;
            int promptsShown = 0, sentWhilePrompted = 0;
            var prompted = false;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 110 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                var screen = UIManager.Instance?.FindUITaskWithName("SolarSystemUITask") as SolarSystemUITask;
                if (screen != null && screen.State == Task.TaskState.Running)
                {
                    target = screen.GetCurrSelectedTargetItemUIInfo()?.SpaceObj as ClientSpaceShip ?? target;
                    var self = (EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext).SelfShip;
                    if (target != null && self != null && targetLegal == null)
                    {
                        targetLegal = self.GetLBPVP().Islegal4AttackTarget(target);
                    }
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
                    lock (m_serverLog)
                    {
                        sentWhilePrompted = Math.Max(sentWhilePrompted, m_serverLog.FindAll(line => line.Contains("FightOperationCmdReq")).Count);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The selected target is the police ship (monster 24003, Swat), which the rules protect.
            Assert.NotNull(target);
            Assert.True(target.IsNpcPolice());
            Assert.False(targetLegal);
            // The normal attack asked twice; nothing reached the server while the prompt was up
            // (the first one was cancelled), and the confirm sent the one lock.
            Assert.Equal(2, promptsShown);
            Assert.Equal(0, sentWhilePrompted);
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog.FindAll(line => line.Contains("FightOperationCmdReq")));
                Assert.Single(m_serverLog.FindAll(line => line.Contains("FightOperationCmdReq LockTarget " + target.ObjId + " -> locked npc ship (monster 24003)")));
            }
        }
    }
}

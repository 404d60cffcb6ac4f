using System;
using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheCharacterLicenseInputRefusesTheLockedDestroyerThenPassesTheFrigateExam()
        {
            // README's run: UnityHost with --input UnityHost/character.license.input (login.input's
            // lines, the character window's licence button, NEF's licences, the destroyer's check
            // refused, the frigate's exam started, struck for and passed).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "character.license.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "character.license.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < 150 && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The destroyer's check was refused by the client (its licence needs the frigate's
            // first level): only the frigate's exam reached the server.
            Assert.Contains("Get Frigate Licence I first.", tips);
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog, line => line.Contains("DrivingAssessmentStartReq"));
                Assert.Contains(m_serverLog, line => line.Contains("DrivingAssessmentStartReq skill 26010 level 1 -> 0, exam quest 26010"));
                Assert.Contains(m_serverLog, line => line.Contains("driving licence skill 26010 exam passed -> 0, level 1"));
            }
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(1, playerCtx.GetLBDrivingLicense().GetDrivingLicense(26010).GetLevel());
            // The exam quest's reward, shown on the check screen, came with the pass: 200 bind money.
            Assert.Equal(200UL, playerCtx.GetLBCharacter().GetBindMoney());
        }
    }
}

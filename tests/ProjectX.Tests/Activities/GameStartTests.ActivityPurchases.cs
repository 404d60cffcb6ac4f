using System;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void WithTheSdkSettingTheLoginSignsInThroughTheLoginAgentAndTheBlackMarketOpensTheDailyGiftTab()
        {
            // README's run: UnityHost with --input UnityHost/activities.purchases.input and
            // --setting UnityHost/activities-sdk.setting.json (LoginUseSDK).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "activities.purchases.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "activities.purchases.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));
            // The first frame reads the settings; the login starts on a later one.
            EngineLoop.RunFrame();
            Newtonsoft.Json.JsonConvert.PopulateObject(System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "UnityHost", "activities-sdk.setting.json")), GameManager.Instance.GameClientSetting);
            try
            {
                var clock = System.Diagnostics.Stopwatch.StartNew();
                while (clock.Elapsed.TotalSeconds < 90 && !input.Done)
                {
                    input.Step();
                    EngineLoop.RunFrame();
                    System.Threading.Thread.Sleep(16);
                }

                Assert.True(input.Done, input.Pending);
                Assert.True(SDKHelper.CheckSdkState());
                lock (m_serverLog)
                {
                    Assert.Contains(m_serverLog, line => line.Contains("GET /LoginAgent?opcode=login") && line.EndsWith("-> 200"));
                    Assert.Contains(m_serverLog, line => line.Contains("LoginByAuthTokenReq user " + Environment.UserName + " -> 0"));
                }
                var daily = UIManager.Instance.FindUITaskWithName("DailyGiftPackageUITask");
                Assert.True(daily != null && daily.State == EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running);
            }
            finally
            {
                // The platform sign-in outlives the game in this process: later starts begin signed out.
                PDSDK.Instance.Logout(string.Empty);
            }
        }
    }
}

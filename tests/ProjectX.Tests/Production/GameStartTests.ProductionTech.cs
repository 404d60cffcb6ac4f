using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Start
{
    public partial class GameStartTests
    {
        [Fact]
        public void TheProductionTechInputRefusesAnUpgradeWithoutMoneyThenUpgradesHullPlating()
        {
            // README's run: UnityHost with --input UnityHost/production-tech.input (login.input's
            // lines, the tech panel's Ship techs, Hull Plating's upgrade refused without its 100
            // bind money, the money from the GM panel, the upgrade and its 20 seconds; level 2 sped up
            // with an item, refused its real-money speed-up without real money and cancelled; then
            // level 2 again, finished with the GM panel's real money: the input waits for its panel's
            // speed-up part to go).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-tech.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-tech.input"));
            UnityHost.Program.OpenGameScene();

            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionTech && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
            }

            Assert.True(input.Done, input.Pending);
            lock (m_serverLog)
            {
                // The upgrade without money was refused by the client (CheckTechUpgradeStart ->
                // -1426): the server saw level 1 started once, after the GM panel's money.
                Assert.Single(m_serverLog, line => line.Contains("TechUpgradeStartReq tech 30001 level 1"));
                // Reinforced Frames before Hull Plating was refused by the client (-1424).
                Assert.DoesNotContain(m_serverLog, line => line.Contains("TechUpgradeStartReq tech 30002"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeStartReq tech 30001 level 1 -> 0, ends in 20 s"));
                Assert.Contains(m_serverLog, line => line.Contains("tech 30001 reaches level 1"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeStartReq tech 30001 level 2 -> 0, ends in 600 s"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeSpeedUpReq tech 30001 item 30002 x1 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeCancelReq tech 30001 -> 0"));
                // The real-money speed-up without real money was refused by the client
                // (CheckTechUpgradeSpeedUpByRealMoney -> -1430); the one the server saw paid the
                // 600 seconds left at ConfigableConst 58's 60 seconds a unit.
                Assert.Single(m_serverLog, line => line.Contains("TechUpgradeSpeedUpByRealMoneyReq"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeSpeedUpByRealMoneyReq tech 30001 -> 0, real money 10"));
                Assert.Contains(m_serverLog, line => line.Contains("tech 30001 reaches level 2"));
                // Upgrade Now without real money was refused by the client (-1427, the black market
                // box); Reinforced Frames bought outright with real money: its 100 bind money and
                // 60 s in real money (CalcTechUpgradeByRealMoneyCost), the level given at once.
                Assert.Single(m_serverLog, line => line.Contains("TechUpgradeByRealMoneyReq"));
                Assert.Contains(m_serverLog, line => line.Contains("TechUpgradeByRealMoneyReq tech 30002 level 1 -> 0, real money 101"));
                Assert.Contains(m_serverLog, line => line.Contains("tech 30002 reaches level 1"));
            }
            // Level 2 was cancelled (the item used, half of its 200 bind money back), then started
            // again with the GM panel's 100 and finished for 10 of the 1000 real money; Reinforced
            // Frames took 101 more.
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            Assert.Equal(2, playerCtx.GetLBTech().GetTechById(30001).GetLevel());
            Assert.Null(playerCtx.GetLBTech().GetUpgradeInfo(30001));
            Assert.Equal(0UL, playerCtx.GetLBCharacter().GetBindMoney());
            Assert.Equal(889UL, playerCtx.GetLBCharacter().GetRealMoney());
            Assert.Equal(1, playerCtx.GetLBTech().GetTechById(30002).GetLevel());
            Assert.Equal(0, playerCtx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 30002));
        }
    }
}

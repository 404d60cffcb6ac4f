using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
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
        public void TheProductionDevelopmentInputRefusesALaunchWithoutMoneyThenTransformsTwoBlueprintsIntoAMkIIBlueprint()
        {
            // README's run: UnityHost with --input UnityHost/production-development.input (login.input's
            // lines, two Mk I blueprints from the GM panel, the rework refused for its money, then
            // the refit launched with the GM panel's 100 bind money, then the rework of one more Mk I
            // blueprint into a second Mk II blueprint).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-development.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production-development.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.ProductionDevelopment && !input.Done)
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
            // The rework was refused by the client (CheckForDevelopmentProjectStart: the money):
            // only the refit and the later rework reached the server.
            // Launch with the slot empty: too few items (ClientParameterError 24).
            Assert.Contains("参数错误。", tips);
            Assert.Contains("货币不足，无法进行此操作。", tips);
            lock (m_serverLog)
            {
                Assert.Equal(2, m_serverLog.FindAll(line => line.Contains("DevelopmentProjectStartReq")).Count);
                Assert.Contains(m_serverLog, line => line.Contains("DevelopmentProjectStartReq project 30001 items [30003 x2] -> 0, blueprint 30004 x1 into the item store"));
                Assert.Contains(m_serverLog, line => line.Contains("DevelopmentProjectStartReq project 30002 items [30003 x1] -> 0, blueprint 30004 x1 into the item store"));
            }
            // The rework's result window shows what it gave, not the store's count of that blueprint.
            var result = Array.Find(GameObject.Find("SceneRoot").GetComponentsInChildren<Text>(), text => text.name == "InfoText" && text.transform.parent.parent.name == "ResultHintPanel");
            Assert.Equal("轨道炮II型蓝图 x1", result.text);
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var store = playerCtx.GetLBItemStore();
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_ProduceBlueprint, 30003));
            Assert.Equal(2, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_ProduceBlueprint, 30004));
            Assert.Equal(0UL, playerCtx.GetLBCharacter().GetBindMoney());
        }
    }
}

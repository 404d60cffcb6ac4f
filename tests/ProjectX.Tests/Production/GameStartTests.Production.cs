using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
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
        public void TheProductionInputRefusesAStartWithoutOreThenProducesTheRailgunIntoTheItemStore()
        {
            // README's run: UnityHost with --input UnityHost/production.input (login.input's lines,
            // two blueprints and one ore from the GM panel, the railgun blueprint chosen in ProduceUITask's
            // blueprint store, Start refused with one of its two ore, the ore and money given, Start, the
            // line's 20 seconds, Get; then the crack panel).
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "production.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "production.input"));
            UnityHost.Program.OpenGameScene();

            var tips = new System.Collections.Generic.HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.Production && !input.Done)
            {
                input.Step();
                EngineLoop.RunFrame();
                // Frames of a 60 a second run: the line's end and the screens' tweens run on real
                // time, and the input's waits count frames.
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The refusal's tip (-1425) showed.
            Assert.Contains("材料不足，无法进行此项生产。", tips);
            lock (m_serverLog)
            {
                // The start with one of the two ore was refused by the client (CheckStartProductionLine
                // -> -1425): the one start the server saw is the one after the GM panel's second ore,
                // at the cost the client computes (CalcProductionRealCost).
                Assert.Single(m_serverLog, line => line.Contains("ProductionLineStartReq"));
                Assert.Contains(m_serverLog, line => line.Contains("ProductionLineStartReq blueprint 30001 x1 line 0 -> 0, cost [item 31011 x2, currency 1 100], ends in 20 s"));
                Assert.Contains(m_serverLog, line => line.Contains("ProductionLineCompleteConfirmReq line 0 -> 0, item 200101 x1 into the item store"));
            }
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var store = playerCtx.GetLBItemStore();
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Weapon, 200101));
            Assert.Equal(0, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011));
            Assert.Equal(1, store.GetMSStoreItemCountById(StoreItemType.StoreItemType_ProduceBlueprint, 30002));
            Assert.True(playerCtx.GetLBProduce().GetProductionLineByIndex(0).IsIdle());
            // The crack panel opened the crack screen.
            Assert.NotNull(UIManager.Instance.FindUITaskWithName("CrackManagerUITask"));
        }
    }
}

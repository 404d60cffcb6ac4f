using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Production
{
    /// <summary>
    /// A blueprint that depends on a tech (ConfigDataProduceBlueprintInfo 30005, Hull Plating
    /// 30001 at level 1), through the production and tech screens' net tasks against the stand-in,
    /// and from the start through UnityHost/production-blueprint-tech.input.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class TechBlueprintTests : IDisposable
    {
        private GuildServerWorld m_world;

        private ProjectXPlayerContext m_ctx => m_world.Ctx;

        public void Dispose() => m_world?.Dispose();

        [Fact]
        public void ABlueprintIsRefusedBeforeItsTechIsLearntAndStartsAfter()
        {
            m_world = new GuildServerWorld("engineer", "Ida Marsh");
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 7 ConfigId 30005 Count 1"));
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 8 ConfigId 31011 Count 2"));
            Assert.True(m_ctx.SendGMReq("GMADDCURRENCY CurrencyType 1 Count 200"));
            Assert.True(m_ctx.SendGMReq("GMADDCURRENCY CurrencyType 3 Count 100"));
            var store = m_ctx.GetLBItemStore();
            m_world.Tick(() => store.GetMSStoreItemCountById(StoreItemType.StoreItemType_ProduceBlueprint, 30005) == 1
                && store.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 31011) == 2 && m_ctx.GetLBCharacter().GetRealMoney() == 100);
            var blueprint = store.GetMSStoreItemById(StoreItemType.StoreItemType_ProduceBlueprint, 30005).GetStoreItemIndex();

            // Before Hull Plating is learnt the client's check and the server refuse it alike.
            Assert.False(m_ctx.GetLBProduce().CheckStartProductionLine(blueprint, 1, 0, 0, out _, out var err));
            Assert.Equal(ErrorCode.ErrCodeProductionLineStartDependTechListError, err);
            Assert.Equal(ErrorCode.ErrCodeProductionLineStartDependTechListError, m_world.Run(new ProductionLineStartReqNetTask(blueprint, 1, 0, 0)).Result);

            // Hull Plating's level 1, finished at once with real money.
            Assert.Equal(0, m_world.Run(new TechUpgradeStartReqNetTask(30001, 1, 0)).UpgradeStartResult);
            Assert.Equal(0, m_world.Run(new TechUpgradeSpeedUpWithRealMoneyReqNetTask(30001)).TechUpgradeSpeedUpWithMoneyResult);
            m_world.Tick(() => m_ctx.GetLBTech().GetTechById(30001)?.GetLevel() == 1);

            Assert.True(m_ctx.GetLBProduce().CheckStartProductionLine(blueprint, 1, 0, 0, out _, out err));
            Assert.Equal(0, m_world.Run(new ProductionLineStartReqNetTask(blueprint, 1, 0, 0)).Result);
        }

        [Fact]
        public void TheInfoWindowShowsTheNeededTechAndTheStartWaitsForIt()
        {
            using (var run = new StationInputRun("production-blueprint-tech.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var techRows = run.CollectTexts("CommonDependenceAndRelativeTechItemUIPrefab(Clone)");
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                // Before the tech: the blueprint's info window shows Hull Plating at level 0 of 1
                // (its BlueprintGroup's Tech state) and its Choose is refused with -1484's tip.
                Assert.Contains("船体装甲", techRows);
                Assert.DoesNotContain(run.Logs, line => line.Contains("BlueprintGroup has no state") || line.Contains("TechItemUIPrefab(Clone) has no state"));
                Assert.Contains("所需科技尚未研究到要求的等级。", tips);
                lock (run.ServerLog)
                {
                    Assert.Contains(run.ServerLog, line => line.EndsWith("tech 30001 reaches level 1"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ProductionLineStartReq blueprint 30005 x1 line 0 -> 0"));
                }
            }
        }
    }
}

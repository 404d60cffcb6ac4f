using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using ProjectX.Tests.ConfigData;
using Xunit;

namespace ProjectX.Tests.Common
{
    // The scan a faction quest in progress asks for, checked by the player context's celestial
    // scan block against the quest block's accepted quests.
    [Collection("GameManager")]
    public class CelestialScanTests
    {
        private const int QuestId = 990201;
        private const int QuestInstanceId = 41;

        private static LogicBlockCelestialScanBase AcceptScanQuest(QuestType type, params QuestCompleteCondInfo[] conds)
        {
            ShippedData.CommonLoader().GetAllConfigDataQuestInfo()[QuestId] = new ConfigDataQuestInfo
            {
                ID = QuestId,
                QuestType = type,
                CompleteCondList = new List<QuestCompleteCondInfo>(conds)
            };
            var ctx = new ProjectXPlayerContext();
            ctx.GetLBQuest().Initialize(ctx);
            ctx.GetLBCelestialScan().Initialize(ctx);
            Assert.True(ctx.GetLBCelestialScan().PostInitialize());
            ctx.GetLBQuest().QuestAccept(new QuestProcessingInfo { m_questId = QuestId, m_instanceId = QuestInstanceId }, null);
            return ctx.GetLBCelestialScan();
        }

        private static QuestCompleteCondInfo Cond(QuestCompleteCondType type, int p1, int p2 = 0)
        {
            return new QuestCompleteCondInfo { CondType = type, P1 = p1, P2 = p2 };
        }

        [Fact]
        public void APlanetScanMeetsEveryConditionOfTheQuest()
        {
            // A faction quest whose goal is a scan (its complete conditions tell the kind): a
            // planet of type 3, of 1E+22 to 1E+23 kg, of 0.5 to 1.5 g.
            var scan = AcceptScanQuest(QuestType.QuestType_Faction,
                Cond(QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType, 3),
                Cond(QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass, 1),
                Cond(QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity, 5, 15));
            Assert.True(scan.IsPlanetScanQuest(QuestInstanceId));
            Assert.False(scan.IsStarScanQuest(QuestInstanceId));
            Assert.False(scan.IsSolarSystemScanQuest(QuestInstanceId));

            int met;
            var planet = new GDBPlanetInfo { Type = 3, Mass = 5.0E+22, Gravity = 9.8f };
            Assert.True(scan.CheckPlanetScanByQuest(QuestInstanceId, Vector3D.zero, planet, out met));
            Assert.Equal(3, met);

            // 2 g is too heavy for the quest: two of three met.
            planet.Gravity = 2 * 9.80665f;
            Assert.False(scan.CheckPlanetScanByQuest(QuestInstanceId, Vector3D.zero, planet, out met));
            Assert.Equal(2, met);

            // Another kind of scan for the same quest, or a quest not in progress, checks nothing.
            Assert.False(scan.CheckStarScanByQuest(QuestInstanceId, Vector3D.zero, new GDBStarInfo(), out met));
            Assert.False(scan.CheckPlanetScanByQuest(QuestInstanceId + 1, Vector3D.zero, planet, out met));
            Assert.Equal(0, met);
        }

        [Fact]
        public void ASolarSystemScanCountsPlanetsAndInfection()
        {
            var scan = AcceptScanQuest(QuestType.QuestType_CelestialScan_SolarSystemScan,
                Cond(QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount, 2, 4),
                Cond(QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected, 0));
            var system = new GDBSolarSystemInfo();
            system.Planets.Add(new GDBPlanetInfo());
            system.Planets.Add(new GDBPlanetInfo());

            int met;
            Assert.True(scan.CheckSolarSystemScanByQuest(QuestInstanceId, system, true, out met));
            Assert.False(scan.CheckSolarSystemScanByQuest(QuestInstanceId, system, false, out met));
            Assert.Equal(1, met);
            system.Planets.Clear();
            Assert.False(scan.CheckSolarSystemScanByQuest(QuestInstanceId, system, true, out met));
            Assert.Equal(1, met);
        }
    }
}

using System.Diagnostics;
using System.Threading;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Flag ships, through the hangar screen's net tasks: the rules of putting a packed flag
    /// ship into a held system's hangar and taking it out. A member must hold the hangars' lock, a
    /// slot takes one ship, and a ship is packed only when its unpack preparation is over.
    /// </summary>
    [Collection("GameManager")]
    public class GuildFlagShipServerTests
    {
        private const int Alpha = 1001;

        [Fact]
        public void TheHangarsLockAnotherMemberHoldsIsNotTakenOver()
        {
            var world = new GuildWorld(GuildJobType.GuildJobType_Leader);
            int err;
            Assert.True(world.Guild.CheckForGuildFlagShipHangarLocking("leader", out err));
            world.LB.UpdateFlagShipHangarLockMaster("leader");
            Assert.False(world.Guild.CheckForGuildFlagShipHangarLocking("leader", out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarIsLockedBySelf, err);
            world.LB.UpdateFlagShipHangarLockMaster("another member");
            Assert.False(world.Guild.CheckForGuildFlagShipHangarLocking("leader", out err));
            Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarIsLockedByAnotherPlayer, err);
        }

        [Fact]
        public void AFlagShipGoesInOnlyUnderTheLockAndComesOutOnlyAfterItsPreparation()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                Assert.True(world.Ctx.SendGMReq("GMGUILDOCCUPY SolarSystemId 1001"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34201 Count 1"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 8 ConfigId 34202 Count 1"));
                Assert.True(world.Ctx.SendGMReq("GMGUILDADDITEM ItemType 0 ConfigId 34701 Count 2"));
                Deploy(world, GuildBuildingType.GuildBuildingType_GuildHQ);
                Deploy(world, GuildBuildingType.GuildBuildingType_GuildFlagShipHangar);

                Assert.Equal(0, world.Run(new GuildFlagShipHangarDataSyncNetTask(true, true)).Result);
                var lb = world.Ctx.GetLBGuild();
                var hangar = lb.GetGuildFlagShipHangarBySolarSystemId(Alpha);
                Assert.Equal(2, lb.GetHangarUnlockSlotCount(hangar));
                var hangarId = hangar.GetReadOnlyBasicInfo().m_buildingInstanceId;
                var packed = lb.GetSelfGuild().GetItemInfoByItemId(StoreItemType.StoreItemType_Ship, 34701);

                // Without the hangars' lock the ship is refused; the lock is taken once.
                Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarNeedLock, world.Run(new GuildFlagShipHangarUnpackShipReqNetTask(hangarId, 0, packed.GetStoreItemIndex())).Result);
                Assert.Equal(0, world.Run(new GuildFlagShipHangarLockingReqNetTask(true)).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarIsLockedBySelf, world.Run(new GuildFlagShipHangarLockingReqNetTask(true)).Result);

                // One ship leaves the stack for the slot; the slot takes no second one, the
                // third slot is closed at level 1.
                Assert.Equal(0, world.Run(new GuildFlagShipHangarUnpackShipReqNetTask(hangarId, 0, packed.GetStoreItemIndex())).Result);
                Assert.Equal(1, packed.GetItemCount());
                var ship = lb.GetStaticFlagShipList(hangarId)[0];
                Assert.Equal(34701, ship.GetShipDataContainer().GetShipConfId());
                Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarSlotOccupyed, world.Run(new GuildFlagShipHangarUnpackShipReqNetTask(hangarId, 0, packed.GetStoreItemIndex())).Result);
                Assert.Equal(ErrorCode.ErrCodeGuildFlagShipHangarSlotLocked, world.Run(new GuildFlagShipHangarUnpackShipReqNetTask(hangarId, 2, packed.GetStoreItemIndex())).Result);

                // Its unpack preparation (10 s) is not over: it is not packed yet.
                var shipItemIndex = ((IStaticFlagShipDataContainer)ship.GetShipDataContainer()).GetShipStoreItemIndex();
                Assert.Equal(ErrorCode.ErrCodeGuildFlagShipUnpackNotFinished, world.Run(new GuildFlagShipHangarPackShipReqNetTask(hangarId, 0, shipItemIndex)).Result);
                Assert.Equal(0, world.Run(new GuildFlagShipOptLogUITask.GuildFlagShipOptLogInfoReqNetWorkTask(0)).Result);
                Assert.Single(lb.GetGuildFlagShipOptLogInfoList());
            }
        }

        // Deploys the building in Alpha and asks for its buildings until it stands (5 s).
        private static void Deploy(GuildServerWorld world, GuildBuildingType type)
        {
            Assert.Equal(0, world.Run(new GuildBuildingDeployUpgradeReqNetTask(Alpha, (int)type)).m_result);
            var lb = world.Ctx.GetLBGuild();
            var clock = Stopwatch.StartNew();
            while (true)
            {
                Assert.Equal(0, world.Run(new GuildSolarSystemInfoReqNetTask(Alpha, 0, 0, true)).m_result);
                var building = lb.GetGuildSolarSystemInfo(Alpha).GetGuildBuildingByType(type, false);
                if (building.m_status == GuildBuildingStatus.Normal && building.m_level == 1)
                {
                    return;
                }
                Assert.True(clock.ElapsedMilliseconds < 15000, "the building did not stand");
                Thread.Sleep(500);
            }
        }
    }
}

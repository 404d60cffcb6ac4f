using System;
using EllaLio.ProjectX.Runtime.UI;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Flight
{
    /// <summary>
    /// The base redeploy's rules through the screen's net tasks: the base's own station and a
    /// second move are refused, a move confirms only once charged, speed-up items must be held and
    /// take their seconds off, and the confirm moves the base and the character.
    /// </summary>
    [Collection("GameManager")]
    public class BaseRedeployTests
    {
        [Fact]
        public void ASecondMoveIsRefusedAndAMoveConfirmsOnlyOnceChargedOrSpedUp()
        {
            using (var world = new GuildServerWorld("pilot", "Kai Morrow"))
            {
                var motherShip = world.Ctx.GetLBMotherShipBasic();
                Assert.Equal(-1456, world.Run(new BaseRedeployCancelReqNetTask()).RedeployCancelResult);
                Assert.Equal(-1459, world.Run(new BaseRedeployStartReqNetTask(1001, 1)).BaseRedeployResult);
                Assert.Equal(-1452, world.Run(new BaseRedeployStartReqNetTask(1002, 1)).BaseRedeployResult);

                Assert.Equal(0, world.Run(new BaseRedeployStartReqNetTask(1002, 21001)).BaseRedeployResult);
                var info = motherShip.GetRedeployInfo();
                Assert.Equal(21001, info.m_redeployDestStationId);
                Assert.Equal(TimeSpan.FromSeconds(20), info.m_redeployOriginalChargingEndTime - info.m_redeployStartTime);
                Assert.Equal(-1450, world.Run(new BaseRedeployStartReqNetTask(1002, 21001)).BaseRedeployResult);
                Assert.Equal(-1461, world.Run(new BaseRedeployConfirmReqNetTask(false)).RedeployConfirmResult);

                // The 60 s item is not held; given, it takes the 20 s charge past its end.
                Assert.Equal(-1457, world.Run(new BaseRedeploySpeedUpReqNetTask(21001, 1)).RedeploySpeedUpResult);
                Assert.True(world.Ctx.SendGMReq("GMADDITEM ItemType 8 ConfigId 21001 Count 1"));
                world.Tick(() => world.Ctx.GetLBItemStore().GetMSStoreItemCountById(EllaLio.ConfigData.StoreItemType.StoreItemType_Normal, 21001) == 1);
                Assert.Equal(0, world.Run(new BaseRedeploySpeedUpReqNetTask(21001, 1)).RedeploySpeedUpResult);
                Assert.Equal(TimeSpan.FromSeconds(-40), motherShip.GetRedeployInfo().m_redeployChargingEndTime - info.m_redeployStartTime);

                Assert.Equal(0, world.Run(new BaseRedeployConfirmReqNetTask(false)).RedeployConfirmResult);
                Assert.Null(motherShip.GetRedeployInfo());
                Assert.Equal(1002, motherShip.GetSolarSystemId());
                Assert.Equal(21001, motherShip.GetSpaceStationId());
                Assert.Equal(21001, world.Ctx.GetLBCharacter().GetSpaceStationId());
            }
        }
    }
}

using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Compensations: a member asks the guild to make good a ship it lost (its kill record)
    /// through the hangar's net task, the compensation screens' net tasks list and show it, and
    /// the supplies manager refuses it; a record asked for twice, or one with no loss, is refused.
    /// </summary>
    [Collection("GameManager")]
    public class GuildCompensationTests
    {
        [Fact]
        public void ALostShipIsAskedForListedShownAndRefusedOnce()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                // The leader's ship was destroyed by an NPC ship (the record a fight leaves).
                var character = world.Server.Store.ListOnlineCharactersIn(world.Ctx.GetLBCharacter().GetSolarSystemId(), null)[0];
                character.KillRecords.Add(new ProKillRecordInfo
                {
                    InstanceId = 1,
                    LostShipInstanceId = 7,
                    LosserInfo = new ProKillRecordOpponentInfo { PlayerGameUserId = world.Ctx.m_gameUserId, PlayerName = "Ada Stone", ShipId = 110001 },
                    WinnerInfo = new ProKillRecordOpponentInfo { ShipId = 110002 },
                    Time = DateTime.UtcNow.Ticks,
                });

                Assert.Equal(-2180, world.Run(new GuildCompensationCreateNet(2)).Ack.Result);
                var created = world.Run(new GuildCompensationCreateNet(1)).Ack;
                Assert.Equal(0, created.Result);
                var ship = Assert.Single(created.Compensation.LostItemList);
                Assert.Equal(110001, ship.Item.Item.ConfigId);
                Assert.Equal((int)ItemCompensationStatus.WaitForCompensation, ship.CompensationStatus);
                Assert.Equal(-2184, world.Run(new GuildCompensationCreateNet(1)).Ack.Result);

                var listed = Assert.Single(world.Run(new GuildCompensationListNet()).Ack.CompensationList);
                Assert.Equal("Ada Stone", listed.PlayerUserName);
                Assert.Equal((int)CompensationStatus.Ongoing, world.Run(new GuildCompensationNet(listed.InstanceId)).Ack.LossCompensation.CompensationStatus);

                Assert.Equal(0, world.Run(new GuildCompensationCloseNet(listed.InstanceId)).Ack.Result);
                var closed = world.Run(new GuildCompensationNet(listed.InstanceId)).Ack.LossCompensation;
                Assert.Equal((int)CompensationCloseReason.ClosedByGuild, closed.CompensationCloseReason);
                Assert.Equal(-2187, world.Run(new GuildCompensationCloseNet(listed.InstanceId)).Ack.Result);
                Assert.Equal(-2186, world.Run(new GuildCompensationNet(99)).Ack.Result);
            }
        }
    }
}

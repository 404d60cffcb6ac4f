using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// The store and compensations made good: through the store's and the compensation
    /// detail screen's net tasks, a lost ship the guild store holds leaves it for its owner (none
    /// held is refused), and another member gives the lost railgun out of his own store (the
    /// owner may not give to himself); then the compensation is completed.
    /// </summary>
    [Collection("GameManager")]
    public class GuildStoreTests
    {
        private const int ShipId = 110001;
        private const int RailgunId = 23001;

        [Fact]
        public void TheGuildStoreGivesALostShipOutAndAMemberTheLostRailgun()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var leader = world.Server.Store.FindCharacter(world.Ctx.m_gameUserId);
                var record = new ProKillRecordInfo
                {
                    InstanceId = 1,
                    LostShipInstanceId = 7,
                    LosserInfo = new ProKillRecordOpponentInfo { PlayerGameUserId = world.Ctx.m_gameUserId, PlayerName = "Ada Stone", ShipId = ShipId },
                    WinnerInfo = new ProKillRecordOpponentInfo { ShipId = 110002 },
                    Time = DateTime.UtcNow.Ticks,
                };
                record.LostItemList.Add(new ProLostItemInfo { Item = new ProSimpleItemInfoWithCount { ItemType = (int)StoreItemType.StoreItemType_Weapon, ConfigId = RailgunId, Count = 1 } });
                leader.KillRecords.Add(record);
                var id = world.Run(new GuildCompensationCreateNet(1)).Ack.Compensation.InstanceId;

                // The guild store is empty: nothing to make good.
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                Assert.Empty(world.Ctx.GetLBGuild().GetGuildItemStoreInfo());
                Assert.Equal(-2195, world.Run(new GuildCompensationConfirmNet(id)).Ack.Result);

                // A ship enters the guild store (as a finished production brings one); the store
                // lists it, and the compensation takes it out for the leader's item store.
                var guild = world.Server.Store.FindGuild(leader.GuildId);
                world.Server.Store.ChangeGuildStoreItem(guild, StoreItemType.StoreItemType_Ship, ShipId, 1);
                Assert.Equal(0, world.Run(new GuildItemStoreInfoReqNetTask(true)).m_result);
                Assert.Equal(ShipId, Assert.Single(world.Ctx.GetLBGuild().GetGuildItemStoreInfo()).GetConfId());
                var confirmed = world.Run(new GuildCompensationConfirmNet(id)).Ack.Compensation;
                Assert.Equal((int)ItemCompensationStatus.CompensationDone, confirmed.LostItemList[0].CompensationStatus);
                Assert.Equal("Star Wardens", confirmed.LostItemList[0].CompensationDonatorName);
                Assert.Equal((int)ItemCompensationStatus.WaitForCompensation, confirmed.LostItemList[1].CompensationStatus);
                Assert.Equal(1, leader.GetItemCount(StoreItemType.StoreItemType_Ship, ShipId));
                world.Run(new GuildItemStoreInfoReqNetTask(true));
                Assert.Empty(world.Ctx.GetLBGuild().GetGuildItemStoreInfo());

                // The leader may not give to himself; a member gives the railgun out of his store.
                Assert.Equal(-2192, world.Run(new GuildCompensationDonateNet(id, 1, CommonLogicUtil.Convert2LossCompensation(confirmed))).Ack.Result);
                using (var recruit = new GuildServerWorld.OtherPlayer(world, "recruit", "Kai Moreno"))
                {
                    Assert.Equal(0, recruit.Ask<GuildJoinAck>(new GuildJoinReq { GuildId = guild.Id }).Result);
                    Assert.Equal(-2191, recruit.Ask<GuildCompensationDonateAck>(new GuildCompensationDonateReq { InstanceId = id, ItemIndex = 1 }).Result);
                    recruit.Ask<GMClientProtocolAck>(new GMClientProtocolReq { CmdParameterList = "GMADDITEM ItemType 1 ConfigId 23001 Count 1" });
                    var donated = recruit.Ask<GuildCompensationDonateAck>(new GuildCompensationDonateReq { InstanceId = id, ItemIndex = 1 });
                    Assert.Equal(0, donated.Result);
                    Assert.Equal("Kai Moreno", donated.Compensation.LostItemList[1].CompensationDonatorName);
                    Assert.Equal(-2187, recruit.Ask<GuildCompensationDonateAck>(new GuildCompensationDonateReq { InstanceId = id, ItemIndex = 1 }).Result);
                }
                Assert.Equal(1, leader.GetItemCount(StoreItemType.StoreItemType_Weapon, RailgunId));
                var done = world.Run(new GuildCompensationNet(id)).Ack.LossCompensation;
                Assert.Equal((int)CompensationCloseReason.Completed, done.CompensationCloseReason);
            }
        }
    }
}

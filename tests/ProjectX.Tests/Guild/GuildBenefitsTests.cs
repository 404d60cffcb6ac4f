using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Benefits: a finished building production earns the guild the benefits of its config
    /// rows (ConfigDataGuildBenefitsConfigInfo 33001, 33002); through the benefits screen's net
    /// tasks the member lists them and takes one, its railgun entering his store; taken twice,
    /// unknown or expired, it is refused with the client's codes.
    /// </summary>
    [Collection("GameManager")]
    public class GuildBenefitsTests
    {
        [Fact]
        public void AProductionsBenefitIsTakenOnceBeforeItExpires()
        {
            using (var world = new GuildServerWorld("leader", "Ada Stone"))
            {
                var chinese = (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese;
                Assert.Equal(0, world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", chinese, (int)GuildJoinPolicy.AutoJoin, new ProGuildLogoInfo())).Result);
                var leader = world.Server.Store.FindCharacter(world.Ctx.m_gameUserId);
                var guild = world.Server.Store.FindGuild(leader.GuildId);
                Assert.Equal(2, world.Server.Store.AddGuildBenefits(guild, GuildBenefitsSubType.GuildBenefitsSubType_BuildingProduce, DateTime.Now));

                Assert.Equal(0, world.Run(new GuildBenefitsUITask.SendGuildBenefitsListReqNetWorkTask()).Result);
                var railgun = guild.Benefits.Find(b => b.ConfigId == 33001).InstanceId;
                Assert.NotNull(world.Ctx.GetLBGuild().GetBenefits(railgun));
                // The tab loads each benefit item's icon from its config row (the ship's too).
                foreach (var benefits in guild.Benefits)
                {
                    foreach (var item in world.Ctx.GetLBGuild().GetBenefits(benefits.InstanceId).m_itemList)
                    {
                        Assert.NotNull(ClientStoreItemBaseHelper.GetItemConfigData(item.m_itemType, item.m_id));
                    }
                }
                // The tab's prepare asks for the guild's and the member's dynamic info.
                Assert.Equal(0, world.Run(new GuildBenefitsUITask.SendGuildAndSelfDynamicInfoReqNetWorkTask()).Result);

                var taken = world.Run(new GuildBenefitsUITask.SendGuildBenefitsReceiveReqNetWorkTask(railgun));
                Assert.Equal(0, taken.Result);
                Assert.Single(taken.StoreItemUpdateInfos);
                Assert.Equal(1, leader.GetItemCount(StoreItemType.StoreItemType_Weapon, 23001));
                Assert.Equal(-2401, world.Run(new GuildBenefitsUITask.SendGuildBenefitsReceiveReqNetWorkTask(railgun)).Result);
                Assert.Equal(-2400, world.Run(new GuildBenefitsUITask.SendGuildBenefitsReceiveReqNetWorkTask(99)).Result);

                var ship = guild.Benefits.Find(b => b.ConfigId == 33002);
                ship.ExpireTime = DateTime.Now.AddMinutes(-1).Ticks;
                Assert.Equal(-2402, world.Run(new GuildBenefitsUITask.SendGuildBenefitsReceiveReqNetWorkTask(ship.InstanceId)).Result);
                Assert.Equal(1, leader.GetItemCount(StoreItemType.StoreItemType_Weapon, 23001));
            }
        }
    }
}

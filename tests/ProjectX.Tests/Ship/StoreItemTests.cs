using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using ProjectX.Tests.ConfigData;
using Xunit;

namespace ProjectX.Tests.Ship
{
    // Store items over the shipped config: the railgun 200101, its ammo 300101, the scout 100101
    // and the item 400101.
    [Collection("GameManager")]
    public class StoreItemTests
    {
        private static LBStoreItemClient Item(StoreItemType type, int configId, int count)
        {
            return new LBStoreItemClient(new StoreItemInfo { m_itemInfo = new ItemInfo { m_type = type, m_configId = configId, m_count = count } });
        }

        [Fact]
        public void AStackTakesItsPackedSizeTimesItsCountRoundedUp()
        {
            ShippedData.CommonLoader();
            // Railguns pack to 5, scouts to 50; a tenth per round of ammo, rounded up per stack.
            Assert.Equal(15UL, Item(StoreItemType.StoreItemType_Weapon, 200101, 3).GetSelfOccupySize());
            Assert.Equal(50UL, Item(StoreItemType.StoreItemType_Ship, 100101, 1).GetSelfOccupySize());
            Assert.Equal(3UL, LBStoreItem.CalcAmmoStoreSize(StoreItemType.StoreItemType_NormalAmmo, 300101, 25));
            Assert.Equal(1UL, LBStoreItem.CalcAmmoStoreSize(StoreItemType.StoreItemType_NormalAmmo, 300101, 10));
            // An item the config does not know takes no space and sells for nothing.
            Assert.Equal(0UL, Item(StoreItemType.StoreItemType_Weapon, 200999, 3).GetSelfOccupySize());
            Assert.Equal(70f, LBStoreItem.GetSaleItemPrice(400101, StoreItemType.StoreItemType_Normal, 7));
            Assert.Equal(0f, LBStoreItem.GetSaleItemPrice(400999, StoreItemType.StoreItemType_Normal, 7));
        }

        [Fact]
        public void AWeaponsWaveGroupHitsWithEveryUnitOfEveryTurretInEachWave()
        {
            var loader = ShippedData.CommonLoader();
            loader.GetAllConfigDataWeaponInfo()[990301] = new ConfigDataWeaponInfo
            {
                ID = 990301,
                PropertyDamageBasic = 100,
                TurretCount = 2,
                UnitCount = 3,
                WaveCountInWaveGroup = 2,
                DependTechList = new List<ConfIdLevelInfo> { new ConfIdLevelInfo { Id = 1, Level = 2 }, new ConfIdLevelInfo { Id = 2, Level = 4 } }
            };
            var weapon = Item(StoreItemType.StoreItemType_Weapon, 990301, 1);
            Assert.Equal(1200f, ClientStoreItemWeaponHelper.GetWaveGroupDamage(weapon));
            Assert.Equal(4, ClientStoreItemWeaponHelper.GetAssembleTechRequirement(weapon.GetItemType(), weapon.GetConfigInfo<object>()));
            // The shipped railgun's fitting costs; an item that is no weapon has none.
            var railgun = Item(StoreItemType.StoreItemType_Weapon, 200101, 1);
            Assert.Equal(20u, ClientStoreItemWeaponHelper.GetAssembleCPUCost(railgun.GetItemType(), railgun.GetConfigInfo<object>()));
            Assert.Equal(30u, ClientStoreItemWeaponHelper.GetAssemblePowerCost(railgun.GetItemType(), railgun.GetConfigInfo<object>()));
            var scout = Item(StoreItemType.StoreItemType_Ship, 100101, 1);
            Assert.Equal(0f, ClientStoreItemWeaponHelper.GetWaveGroupDamage(scout));
            Assert.Equal(0u, ClientStoreItemWeaponHelper.GetAssembleCPUCost(scout.GetItemType(), scout.GetConfigInfo<object>()));
        }
    }
}

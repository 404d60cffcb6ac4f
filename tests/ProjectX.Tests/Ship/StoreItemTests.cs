/*
 * Tests the client store item wrappers against the config that ShippedData.CommonLoader loads:
 * stack sizes and sale prices, weapon damage and fitting costs, ship licence and buff properties,
 * and suspend reasons. Each test loads the config first and builds its items through Item. Some
 * tests add their own rows to the loader's dictionaries under ids in the 990000 range, and the
 * ship test also removes one. Membership in the "GameManager" collection makes xUnit run these
 * tests one at a time with the other tests in that collection.
 */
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
        /// <summary>
        /// Builds a client item that holds only type, config id and count; its flag is left unset,
        /// so the item is neither frozen nor suspended.
        /// </summary>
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
            // Traced: 25 rounds at a tenth each is 2.5, rounded up to 3.
            Assert.Equal(3UL, LBStoreItem.CalcAmmoStoreSize(StoreItemType.StoreItemType_NormalAmmo, 300101, 25));
            // Ten rounds come to exactly 1, so rounding adds nothing here.
            Assert.Equal(1UL, LBStoreItem.CalcAmmoStoreSize(StoreItemType.StoreItemType_NormalAmmo, 300101, 10));
            // An item the config does not know takes no space and sells for nothing.
            Assert.Equal(0UL, Item(StoreItemType.StoreItemType_Weapon, 200999, 3).GetSelfOccupySize());
            // Seven of item 400101 sell for 70, which means 10 a unit.
            Assert.Equal(70f, LBStoreItem.GetSaleItemPrice(400101, StoreItemType.StoreItemType_Normal, 7));
            Assert.Equal(0f, LBStoreItem.GetSaleItemPrice(400999, StoreItemType.StoreItemType_Normal, 7));
        }

        [Fact]
        public void AWeaponsWaveGroupHitsWithEveryUnitOfEveryTurretInEachWave()
        {
            var loader = ShippedData.CommonLoader();
            // A weapon row written straight into the loader's dictionary, so that the damage and
            // tech numbers below can be traced by hand.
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
            // Traced: 100 basic damage × 2 turrets × 3 units × 2 waves = 1200.
            Assert.Equal(1200f, ClientStoreItemWeaponHelper.GetWaveGroupDamage(weapon));
            // The expected 4 equals the larger of the two levels in DependTechList, which are 2
            // and 4.
            Assert.Equal(4, ClientStoreItemWeaponHelper.GetAssembleTechRequirement(weapon.GetItemType(), weapon.GetConfigInfo<object>()));
            // The shipped railgun's fitting costs; an item that is no weapon has none.
            var railgun = Item(StoreItemType.StoreItemType_Weapon, 200101, 1);
            // The CPU and power costs come from the shipped railgun row, read through the untyped
            // config object.
            Assert.Equal(20u, ClientStoreItemWeaponHelper.GetAssembleCPUCost(railgun.GetItemType(), railgun.GetConfigInfo<object>()));
            Assert.Equal(30u, ClientStoreItemWeaponHelper.GetAssemblePowerCost(railgun.GetItemType(), railgun.GetConfigInfo<object>()));
            var scout = Item(StoreItemType.StoreItemType_Ship, 100101, 1);
            // A ship item has no weapon row, so both the damage and the CPU cost come back as
            // zero.
            Assert.Equal(0f, ClientStoreItemWeaponHelper.GetWaveGroupDamage(scout));
            Assert.Equal(0u, ClientStoreItemWeaponHelper.GetAssembleCPUCost(scout.GetItemType(), scout.GetConfigInfo<object>()));
        }

        [Fact]
        public void AShipsLicenceBonusComesWithALicenceForItsKindAndItsBuffsAddUpInOrder()
        {
            var loader = ShippedData.CommonLoader();
            var bonus = new CommonPropertyInfo { Id = 11, Value = 0.05f };
            // The buff list names 990599 on purpose: it never gets a buff row, so it exercises the
            // case of an unknown buff.
            loader.GetAllConfigDataSpaceShipInfo()[990501] = new ConfigDataSpaceShipInfo
            {
                ID = 990501,
                Type = ShipType.ShipType_Cruiser,
                GrandFaction = GrandFaction.GrandFaction_RS,
                Rank = RankType.RankType_T1,
                DrivingLicensePropertiesList = new List<CommonPropertyInfo> { bonus },
                SpecialBufIdList = new List<int> { 990512, 990599, 990511 }
            };
            loader.GetAllConfigDataBufInfo()[990511] = new ConfigDataBufInfo { ID = 990511, PropertiesList = new List<CommonPropertyInfo> { new CommonPropertyInfo { Id = 1 } } };
            loader.GetAllConfigDataBufInfo()[990512] = new ConfigDataBufInfo { ID = 990512, PropertiesList = new List<CommonPropertyInfo> { new CommonPropertyInfo { Id = 2 }, new CommonPropertyInfo { Id = 3 } } };
            var cruiser = Item(StoreItemType.StoreItemType_Ship, 990501, 1);
            object conf = cruiser.GetConfigInfo<object>();

            // No licence of its kind yet: no bonus to show.
            loader.GetAllConfigDataDrivingLicenseInfo().Remove(990521);
            // With row 990521 removed, no licence has the cruiser's type, faction and rank, and
            // the helper returns null rather than an empty list.
            Assert.Null(ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(StoreItemType.StoreItemType_Ship, conf));
            // This licence matches the ship on Type, GrandFaction and Rank, which is what makes
            // the bonus appear.
            loader.GetAllConfigDataDrivingLicenseInfo()[990521] = new ConfigDataDrivingLicenseInfo
            {
                ID = 990521,
                Type = ShipType.ShipType_Cruiser,
                GrandFaction = GrandFaction.GrandFaction_RS,
                Rank = RankType.RankType_T1
            };
            // Assert.Same checks that the returned list holds the ship's own bonus object, not an
            // equal copy.
            Assert.Same(bonus, Assert.Single(ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(StoreItemType.StoreItemType_Ship, conf)));
            Assert.Equal(990521, ClientStoreItemShipHelper.GetDriveingLicenseInfo(StoreItemType.StoreItemType_Ship, conf).ID);

            // The buffs' properties in the ship's buff order; an unknown buff adds nothing.
            var bufProperties = ClientStoreItemShipHelper.GetShipSpecialBufPropertyList(StoreItemType.StoreItemType_Ship, conf);
            // Traced: 990512 gives ids 2 and 3, the unknown 990599 gives nothing, and 990511 gives
            // 1.
            Assert.Equal(new[] { 2, 3, 1 }, bufProperties.ConvertAll(p => p.Id));
            // For the shipped scout this helper gives null, not an empty list.
            Assert.Null(ClientStoreItemShipHelper.GetShipSpecialBufPropertyList(StoreItemType.StoreItemType_Ship, Item(StoreItemType.StoreItemType_Ship, 100101, 1).GetConfigInfo<object>()));
            // Read as another kind of item, the ship config gives nothing.
            Assert.Null(ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(StoreItemType.StoreItemType_Weapon, conf));
        }

        [Fact]
        public void AFrozenItemsSuspendReasonLeavesTheFreezingBitOut()
        {
            ShippedData.CommonLoader();
            // The flag carries only the Freezing bit.
            var frozen = new LBStoreItemClient(new StoreItemInfo { m_itemInfo = new ItemInfo { m_type = StoreItemType.StoreItemType_Normal, m_configId = 400101, m_count = 1 }, m_flag = (uint)ItemSuspendReason.Freezing });
            Assert.True(frozen.IsFreezing());
            // A freezing bit by itself does not count as a suspension.
            Assert.False(frozen.IsSuspend());
            // Once the freezing bit is masked out, no reason is left, so the result is Invalid.
            Assert.Equal(ItemSuspendReason.Invalid, frozen.GetSuspendReason());
            var fitted = new LBStoreItemClient(new StoreItemInfo { m_itemInfo = new ItemInfo { m_type = StoreItemType.StoreItemType_Weapon, m_configId = 200101, m_count = 1 }, m_flag = (uint)(ItemSuspendReason.Freezing | ItemSuspendReason.EquipOnShip) });
            // With both bits set, masking out Freezing leaves EquipOnShip as the reason.
            Assert.Equal(ItemSuspendReason.EquipOnShip, fitted.GetSuspendReason());
        }
    }
}

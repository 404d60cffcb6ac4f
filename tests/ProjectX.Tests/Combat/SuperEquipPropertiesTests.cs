using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using ProjectX.Tests.ConfigData;
using Xunit;

namespace ProjectX.Tests.Combat
{
    /// <summary>
    /// A super equipment row's columns as its properties (WeaponEquipConfigPropertiesHelper): the
    /// row's RangMax is a fire range, and the row has no cooldown column.
    /// </summary>
    [Collection("GameManager")]
    public class SuperEquipPropertiesTests
    {
        [Fact]
        public void TheRowsRangMaxIsAFireRangeAndNoCooldown()
        {
            ShippedData.CommonLoader();
            var row = new ConfigDataShipSuperEquipInfo { RangMax = 8000f };
            float value;
            Assert.True(WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigColumn4SuperEquip(null, row, PropertiesId.PropertiesId_BlinkBlockerFireRange_Base, null, out value));
            Assert.Equal(8000f, value);
            Assert.False(WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigColumn4SuperEquip(null, row, PropertiesId.PropertiesId_SelfRangeModuleRoundCD_Base, null, out value));
            Assert.Equal(0f, value);
        }
    }
}

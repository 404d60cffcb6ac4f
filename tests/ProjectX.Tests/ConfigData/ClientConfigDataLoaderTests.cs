using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using Xunit;

namespace ProjectX.Tests.ConfigData
{
    // Shares the resource manager with the other tests of the game's start.
    [Collection("GameManager")]
    public class ClientConfigDataLoaderTests
    {
        [Fact]
        public void LoadsTheShippedTablesAsTheGameDoes()
        {
            ShippedData.InitResourceManager();
            // The loader and the string tables are made by the names in the settings, as
            // GameManager.StartLoadConfigData makes them.
            var setting = new GameClientSetting();
            ClassLoader.CreateClassLoader();
            var loader = ClassLoader.Instance.CreateInstance(
                new TypeDNName(setting.ConfigDataSetting.ConfigDataLoaderTypeDNName)) as ClientConfigDataLoader;
            Assert.NotNull(loader);
            Assert.True(ShippedData.Load(loader));

            Assert.Equal(ShipType.ShipType_Frigate, loader.GetConfigDataSpaceShipInfo(100101).Type);
            Assert.Equal("SpaceStation_Outpost", loader.GetConfigDataSpaceStationResInfo(1).ArtResource);
            Assert.Equal(400101, loader.GetConfigDataQuestInfo(500101).RewardList[1].P2);

            // the string tables load by key range on first use
            var strings = ClassLoader.Instance.CreateInstance(
                new TypeDNName(setting.StringTableSetting.StringTableManagerTypeDNName)) as StringTableManagerBase;
            Assert.NotNull(strings);
            Assert.True(strings.Initlize(loader, "EN"));
            Assert.Equal("Scout", strings.GetStringInDefaultStringTable("1"));
            Assert.Equal("Alpha", strings.GetStringInGDBStringTable("4"));
        }
    }
}

/*
 * Combines guild property values from registered providers, and finds a building's provider by
 * building instance id to drop it or refresh it from new building info. The custom calculation
 * returns 0 for every property id.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;
    using System;

    [Serializable]
    public class GuildPropertiesCalculater : PropertiesCalculater<ConfigDataGuildPropertiesInfo>
    {
        public GuildPropertiesCalculater()
        {
        }

        protected override float CalcPropertiesByIdCustom(int propertiesid, object ctx) => 
            0f;

        /// <summary>
        /// Only the first provider whose instance id matches is removed, and the loop ends at once
        /// so it doesn't go on over the changed provider list.
        /// </summary>
        public void RemoveBuildingConfigProvider(GuildBuildingInfo info)
        {
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                LBBuildingConfigPropertiesProvider buildingProvider = provider as LBBuildingConfigPropertiesProvider;
                if ((buildingProvider != null) && (buildingProvider.GetBuildingInstanceId() == info.m_instanceId))
                {
                    this.RemoveProvider(provider);
                    break;
                }
            }
        }

        public void UpdateBuildingConfigProvider(GuildBuildingInfo info)
        {
            foreach (IPropertiesProvider provider in this.m_providerList)
            {
                LBBuildingConfigPropertiesProvider buildingProvider = provider as LBBuildingConfigPropertiesProvider;
                if ((buildingProvider != null) && (buildingProvider.GetBuildingInstanceId() == info.m_instanceId))
                {
                    // Rebuilds that provider's cache from the new info, then flags the calculator
                    // dirty because its values may have changed.
                    buildingProvider.UpdateGuildBuidingInfo(info);
                    this.SetDirty(0);
                    break;
                }
            }
        }
    }
}

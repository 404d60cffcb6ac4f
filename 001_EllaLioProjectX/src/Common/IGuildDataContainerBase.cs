namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// All the guild's stored data, as the shared guild components reach it: one data container
    /// made of the containers of each part of the guild.
    /// </summary>
    public interface IGuildDataContainerBase : IGuildBasicDataContainer, IGuildSimpleRuntimeInfoDataContainer,
        IGuildMemberListDataContainer, IDiplomacyDataContainer, IGuildItemStoreDataContainer,
        IGuildLostReportDataContainer, IGuildCurrencyDataContainer, IGuildProductionDataContainer,
        IGuildSolarSystemCtxDataContainer, IGuildPurchaseDataContainer, IGuildFleetDataContainer,
        IGuildCompensationContainer, IGuildMiningDataContainer, IGuildBenefitsDataContainer,
        IGuildMomentsDataContainer, IGuildAllianceInviteDataContainer, IGuildTradeDataContainerBase,
        IGuildFlagShipHangarListDataContainer, IGuildDynamicDataContainer, IGuildAntiTeleportInfoDataContainer,
        IGuildTeleportTunnelInfoDataContainer, IGuildFlagShipOptLogDataContainer
    {
    }
}

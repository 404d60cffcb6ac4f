namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's stored data as the client's guild components reach it: the shared data
    /// container together with the client-only updates of each part.
    /// </summary>
    public interface IGuildDataContainerClient : IGuildDataContainerBase, IGuildDataContainerProductionClient,
        IGuildLostReportDataContainerClient, IGuildBenefitsDataContainerClient, IGuildMomentsDataContainerClient,
        IGuildAllianceInviteDataContainerClient, IGuildTradeDataContainerClient, IGuildFlagShipHangarListDataContainerClient,
        IGuildAntiTeleportInfoDataContainerClient, IGuildAllianceTeleportTunnelInfoDataContainerClient,
        IGuildFlagShipOptLogDataContainerClient
    {
    }
}

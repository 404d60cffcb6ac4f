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
        /// <summary>
        /// The message board version the player has seen last.
        /// </summary>
        uint GetGuildMessageVersion();

        void UpdateGuildMessageVersion(uint version);

        /// <summary>
        /// The versions of one fleet's basic info and member list as last received.
        /// </summary>
        void UpdateFleetVersionInfo(ulong fleetInsId, uint basicInfoVersion, uint memberListVersion);
    }
}

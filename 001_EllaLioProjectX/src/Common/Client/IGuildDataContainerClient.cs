using System.Collections.Generic;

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

        /// <summary>
        /// The versions of one solar system's dynamic data and building list as last received.
        /// </summary>
        void UpdateGuildSolarSystemVersionInfo(int solarSystemId, ushort dynamicDataVersion, ushort buildingDataVersion);

        /// <summary>
        /// Replaces the loss compensation list with the server's, at its version.
        /// </summary>
        void RefreshCompensationList(List<LossCompensation> compensations, int version);

        /// <summary>
        /// Takes the whole basic info of the guild as the server sent it.
        /// </summary>
        void UpdateGuildBasicInfo(GuildBasicInfo info);

        void UpdateMemberBasicInfo(GuildMemberInfo readOnlyInfo, GuildMemberBasicInfo basicInfo);

        void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, GuildMemberDynamicInfo dynamicInfo);

        /// <summary>
        /// Takes the guild store's pages as the server sent them (a null list changes nothing).
        /// </summary>
        void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> itemList);
    }
}

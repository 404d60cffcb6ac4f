/*
 * Relays guild trade events to the guild data container. Purchase-order creation and removal, and
 * transport-plan creation and completion, become add or remove calls keyed by solar system id and
 * instance id. Trade-port extra info is updated either singly or as a versioned list. Every call
 * goes through DC, which fetches the container from the owner each time, and this class keeps no
 * trade state itself.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompTradeClient : GuildCompTradeBase, IGuildCompTradeClient, IGuildCompTradeBase, IGuildTradeClient, IGuildTradeBase
    {
        protected IGuildClientCompOwner m_owner;

        public GuildCompTradeClient(IGuildClientCompOwner owner)
      : base(owner)
        {
            this.m_owner = owner;
        }

        public void OnGuildTradePurchaseOrderCreate(
          int solarSystemId,
          ulong purchaseInstanceId)
        {
            this.DC.GuildTradePurchaseOrderAdd(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradePurchaseOrderRemove(
          int solarSystemId,
          ulong purchaseInstanceId)
        {
            this.DC.GuildTradePurchaseOrderRemove(solarSystemId, purchaseInstanceId);
        }

        public void OnGuildTradeTransportPlanCreate(
          int solarSystemId,
          ulong transportInstanceId)
        {
            this.DC.GuildTradeTransportPlanAdd(solarSystemId, transportInstanceId);
        }

        /// <summary>
        /// Completion is forwarded as a removal, just as plan creation is forwarded as an add.
        /// </summary>
        public void OnGuildTradeTransportPlanComplete(
          int solarSystemId,
          ulong transportInstanceId)
        {
            this.DC.GuildTradeTransportPlanRemove(solarSystemId, transportInstanceId);
        }

        public void GuildTradePortExtraInfoUpdate(
          GuildTradePortExtraInfo guildTradePortExtraInfo)
        {
            this.DC.GuildTradePortExtraInfoUpdate(guildTradePortExtraInfo);
        }

        public void GuildTradePortExtraInfoListUpdate(
          List<GuildTradePortExtraInfo> guildTradePortExtraInfoList,
          ushort dataVersion)
        {
            // dataVersion is passed through unchanged alongside the list.
            this.DC.GuildTradePortExtraInfoListUpdate(guildTradePortExtraInfoList, dataVersion);
        }

        /// <summary>
        /// Re-fetched from the owner on every access.
        /// </summary>
        protected IGuildDataContainerClient DC
        {
            get
            {
                return this.m_owner.GetGuildDataContainer();
            }
        }
    }
}

/*
 * Handles server replies and notifications for guild moments, guild trade purchase orders, trade
 * transports, trade port data, guild simple info, flagship boarding and leaving failures, in-space
 * ship replacement, and teleport tunnel and anti-teleport effects. Data-carrying handlers convert
 * each protocol object with a CommonLogicUtil converter and write the result into m_lbGuild only
 * when Result equals eSuccess. They then raise their matching event whenever it has subscribers,
 * passing the result code, so listeners hear about failures too and find the cache already updated
 * on success. The port list and anti-teleport handlers compare a version from the ack with the
 * cached one and skip the rebuild when they match. Notification handlers only forward their
 * payload to an event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Converts every received moment and hands the whole list to m_lbGuild with false as the
        /// second argument; OnGuildMomentsOldListAck does the same with true, which is the only
        /// difference in how the two store data.
        /// </summary>
        private void OnGuildMomentsLatestListAck(GuildMomentsLatestListAck ack)
        {
            Debug.Log($"OnGuildMomentsLatestListAck Result=={ack.Result} Count={ack.GuildMomentsInfoList.Count}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                List<GuildMomentsInfo> infoList = new List<GuildMomentsInfo>();
                foreach (ProGuildMomentsInfo proInfo in ack.GuildMomentsInfoList)
                {
                    infoList.Add(CommonLogicUtil.Convert2GuildMomentsInfo(proInfo));
                }
                m_lbGuild.UpdateGuildMomentsInfoList(infoList, false);
            }
            // Runs whatever the result, so a subscriber must check the code before reading the
            // moments cache.
            if (this.m_eventOnGuildMomentsLatestListAck != null)
            {
                this.m_eventOnGuildMomentsLatestListAck(ack.Result);
            }
        }

        /// <summary>
        /// Handles the older moments reply; the stored list is passed with true, in contrast to the
        /// latest-list handler.
        /// </summary>
        private void OnGuildMomentsOldListAck(GuildMomentsOldListAck ack)
        {
            Debug.Log($"OnGuildMomentsOldListAck Result=={ack.Result} Count={ack.GuildMomentsInfoList.Count}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                List<GuildMomentsInfo> infoList = new List<GuildMomentsInfo>();
                foreach (ProGuildMomentsInfo proInfo in ack.GuildMomentsInfoList)
                {
                    infoList.Add(CommonLogicUtil.Convert2GuildMomentsInfo(proInfo));
                }
                m_lbGuild.UpdateGuildMomentsInfoList(infoList, true);
            }
            if (this.m_eventOnGuildMomentsOldListAck != null)
            {
                // Besides the result, the subscriber receives the number of entries carried by
                // this ack, read from the ack itself rather than from the cache.
                this.m_eventOnGuildMomentsOldListAck(ack.Result, ack.GuildMomentsInfoList.Count);
            }
        }

        /// <summary>
        /// On success the converted order is first registered by its solar system and instance ids
        /// and then stored as the guild's own purchase info, in that order.
        /// </summary>
        private void OnGuildTradePurchaseOrderCreateAck(GuildTradePurchaseOrderCreateAck ack)
        {
            Debug.Log($"OnGuildTradePurchaseOrderCreateAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                GuildTradePurchaseInfo info = CommonLogicUtil.Convert2GuildTradePurchaseInfo(ack.GuildTradePurchaseInfo);
                m_lbGuild.OnGuildTradePurchaseOrderCreate(info.m_solarSystemId, info.m_instanceId);
                m_lbGuild.SelfGuildTradePurchaseInfoUpdateOrAdd(info);
            }

            if (this.EventOnGuildTradePurchaseOrderCreateAck != null)
            {
                this.EventOnGuildTradePurchaseOrderCreateAck(ack.Result);
            }
        }

        /// <summary>
        /// Unlike order creation, an update only refreshes the stored purchase info and makes no
        /// registration call by ids.
        /// </summary>
        private void OnGuildTradePurchaseOrderUpdateAck(GuildTradePurchaseOrderUpdateAck ack)
        {
            Debug.Log($"OnGuildTradePurchaseOrderUpdateAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                GuildTradePurchaseInfo info = CommonLogicUtil.Convert2GuildTradePurchaseInfo(ack.GuildTradePurchaseInfo);
                m_lbGuild.SelfGuildTradePurchaseInfoUpdateOrAdd(info);
            }

            if (this.EventOnGuildTradePurchaseOrderUpdateAck != null)
            {
                this.EventOnGuildTradePurchaseOrderUpdateAck(ack.Result);
            }
        }

        /// <summary>
        /// Deletion uses the solar system and instance ids carried directly on the ack; no purchase
        /// info is converted.
        /// </summary>
        private void OnGuildTradePurchaseOrderDeleteAck(GuildTradePurchaseOrderDeleteAck ack)
        {
            Debug.Log($"OnGuildTradePurchaseOrderDeleteAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                m_lbGuild.OnGuildTradePurchaseOrderRemove(ack.SolarSystemId, ack.InstanceId);
            }

            if (this.EventOnGuildTradePurchaseOrderDeleteAck != null)
            {
                this.EventOnGuildTradePurchaseOrderDeleteAck(ack.Result);
            }
        }

        /// <summary>
        /// Applies a partial refresh for one config id and item type: the converted orders are
        /// passed as the refresh list and the ack's RemoveList is passed through unconverted.
        /// </summary>
        private void OnGuildTradePurchaseOrderListInfoAck(GuildTradePurchaseOrderListInfoAck ack)
        {
            Debug.Log($"OnGuildTradePurchaseOrderDeleteAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                List<GuildTradePurchaseInfo> refreshList = new List<GuildTradePurchaseInfo>();
                foreach (ProGuildTradePurchaseInfo proInfo in ack.GuildTradePurchaseInfoList)
                {
                    refreshList.Add(CommonLogicUtil.Convert2GuildTradePurchaseInfo(proInfo));
                }
                // ItemType arrives as a plain integer and is cast to StoreItemType with no range
                // check.
                m_lbGuild.GuildTradePurchaseInfoListUpdate(ack.ConfigId, (StoreItemType)ack.ItemType, refreshList, ack.RemoveList);
            }
            if (this.EventOnGuildTradePurchaseOrderListInfoAck != null)
            {
                this.EventOnGuildTradePurchaseOrderListInfoAck(ack.Result);
            }
        }

        /// <summary>
        /// Mirrors purchase order creation: the transport plan is registered by solar system and
        /// instance ids before its info is stored.
        /// </summary>
        private void OnGuildTradeTransportCreateAck(GuildTradeTransportCreateAck ack)
        {
            Debug.Log($"OnGuildTradeTransportCreateAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                GuildTradeTransportInfo info = CommonLogicUtil.Convert2GuildTradeTransportInfo(ack.GuildTradeTransportInfo);
                m_lbGuild.OnGuildTradeTransportPlanCreate(info.m_solarSystemId, info.m_instanceId);
                m_lbGuild.SelfGuildTradeTransportInfoUpdateOrAdd(info);
            }

            if (this.EventOnGuildTradeTransportCreateAck != null)
            {
                this.EventOnGuildTradeTransportCreateAck(ack.Result);
            }
        }

        private void OnGuildTradePortExtraInfoListAck(GuildTradePortExtraInfoListAck ack)
        {
            Debug.Log($"OnGuildTradePortExtraInfoListAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                // The whole port list is rebuilt only when the versions differ; for example,
                // cached 5 and ack 5 skips the rebuild, while ack 6 rebuilds it and stores version
                // 6. The event fires in both cases.
                if (m_lbGuild.GetGuildTradePortDataVersion() != ack.Version)
                {
                    List<GuildTradePortExtraInfo> infoList = new List<GuildTradePortExtraInfo>();
                    foreach (ProGuildTradePortExtraInfo proInfo in ack.GuildTradePortExtraInfoList)
                    {
                        infoList.Add(CommonLogicUtil.Convert2GuildTradePortExtraInfo(proInfo));
                    }
                    // The cast to ushort keeps only the low 16 bits of the version.
                    m_lbGuild.GuildTradePortExtraInfoListUpdate(infoList, (ushort)ack.Version);
                }
            }
            if (this.EventOnGuildTradePortExtraInfoListAck != null)
            {
                this.EventOnGuildTradePortExtraInfoListAck(ack.Result);
            }
        }

        /// <summary>
        /// Refreshes one port, then reconciles the guild's own purchase and transport entries for
        /// it: present data replaces the cached entry only when the versions differ, and absent
        /// data removes the cached entry for the port's solar system.
        /// </summary>
        private void OnGuildTradePortTradeInfoAck(GuildTradePortTradeInfoAck ack)
        {
            Debug.Log($"OnGuildTradePortTradeInfoAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                GuildTradePortExtraInfo info = CommonLogicUtil.Convert2GuildTradePortExtraInfo(ack.GuildTradePortExtraInfo);
                m_lbGuild.GuildTradePortExtraInfoUpdate(info);
                if (ack.GuildTradePurchaseInfo != null)
                {
                    // The cache lookup uses the solar system id from the converted port info.
                    GuildTradePurchaseInfo selfGuildTradePurchaseInfo = m_lbGuild.GetSelfGuildTradePurchaseInfoBySolarSystemId(info.m_solarSystemId);
                    // A missing cached entry counts as a mismatch, so the first reply for a port
                    // always stores the purchase info.
                    if (selfGuildTradePurchaseInfo == null || selfGuildTradePurchaseInfo.m_version != ack.GuildTradePurchaseInfo.Version)
                    {
                        m_lbGuild.SelfGuildTradePurchaseInfoUpdateOrAdd(CommonLogicUtil.Convert2GuildTradePurchaseInfo(ack.GuildTradePurchaseInfo));
                    }
                }
                else
                {
                    // A null purchase info on a successful reply means the guild has no order at
                    // this port, so any cached one is dropped.
                    m_lbGuild.SelfGuildTradePurchaseInfoRemove(ack.GuildTradePortExtraInfo.SolarSystemId);
                }
                if (ack.GuildTradeTransportInfo != null)
                {
                    // Unlike the purchase lookup above, this one keys on the transport info's own
                    // solar system id.
                    GuildTradeTransportInfo selfGuildTradeTransportInfo = m_lbGuild.GetSelfGuildTradeTransportInfoBySolarSystemId(ack.GuildTradeTransportInfo.SolarSystemId);
                    if (selfGuildTradeTransportInfo == null || selfGuildTradeTransportInfo.m_version != ack.GuildTradeTransportInfo.Version)
                    {
                        m_lbGuild.SelfGuildTradeTransportInfoUpdateOrAdd(CommonLogicUtil.Convert2GuildTradeTransportInfo(ack.GuildTradeTransportInfo));
                    }
                }
                else
                {
                    // Removal is keyed by the port's solar system id, because the transport info
                    // is null here.
                    m_lbGuild.SelfGuildTradeTransportInfoRemove(ack.GuildTradePortExtraInfo.SolarSystemId);
                }
            }
            if (this.EventOnGuildTradePortTradeInfoAck != null)
            {
                this.EventOnGuildTradePortTradeInfoAck(ack.Result);
            }
        }

        /// <summary>
        /// Removes the listed transport instances first and then adds or updates each received
        /// transport. An id found in both lists therefore ends up present.
        /// </summary>
        private void OnGuildTradeTransportInfoListAck(GuildTradeTransportInfoListAck ack)
        {
            Debug.Log($"OnGuildTradeTransportInfoListAck Result=={ack.Result}");
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                m_lbGuild.SelfGuildTradeTransportInfoRemove(ack.NeedRemoveTransportInstanceIdList);
                foreach (ProGuildTradeTransportInfo proInfo in ack.GuildTradeTransportInfos)
                {
                    m_lbGuild.SelfGuildTradeTransportInfoUpdateOrAdd(CommonLogicUtil.Convert2GuildTradeTransportInfo(proInfo));
                }
            }
            if (this.EventOnGuildTradeTransportInfoListAck != null)
            {
                this.EventOnGuildTradeTransportInfoListAck(ack.Result);
            }
        }

        private void OnGuildSimpleInfoGetAck(GuildSimpleInfoGetAck ack)
        {
            // An empty list leaves the cache untouched, and null entries inside the list are
            // skipped. The event still fires either way.
            if (ack.Result == (int)ProErrorCode.eSuccess && ack.GuildSimpleInfoList.Count > 0)
            {
                List<GuildSimplestInfo> infoList = new List<GuildSimplestInfo>();
                foreach (ProGuildSimplestInfo proInfo in ack.GuildSimpleInfoList)
                {
                    if (proInfo != null)
                    {
                        infoList.Add(CommonLogicUtil.Convert2GuildSimplestInfo(proInfo));
                    }
                }
                m_lbGuild.UpdateGuildSimpleInfoCache(infoList);
            }
            if (this.EventOnGuildSimpleInfoGetAck != null)
            {
                this.EventOnGuildSimpleInfoGetAck(ack.Result);
            }
        }

        /// <summary>
        /// Boarding and leaving failures share one event; the bool is true for a boarding failure
        /// and false for a leave failure.
        /// </summary>
        public void OnGuildFlagShipBroadingFailNtf(GuildFlagShipBroadingFailNtf ntf)
        {
            if (this.EventOnGuildFlagShipBroadingOrLeaveFailNtf != null)
            {
                this.EventOnGuildFlagShipBroadingOrLeaveFailNtf(true, ntf.Result);
            }
        }

        public void OnGuildFlagShipLeaveFailNtf(GuildFlagShipLeaveFailNtf ntf)
        {
            if (this.EventOnGuildFlagShipBroadingOrLeaveFailNtf != null)
            {
                this.EventOnGuildFlagShipBroadingOrLeaveFailNtf(false, ntf.Result);
            }
        }

        /// <summary>
        /// The notification carries no data that is read; subscribers are only told that a
        /// replacement is being prepared.
        /// </summary>
        public void OnReplaceShipInSpacePrepareNtf(ReplaceShipInSpacePrepareNtf ntf)
        {
            if (this.EventOnReplaceShipInSpacePrepareNtf != null)
            {
                this.EventOnReplaceShipInSpacePrepareNtf();
            }
        }

        /// <summary>
        /// Passes the notification's Reason field rather than a Result code.
        /// </summary>
        public void OnFlagShipTeleportFailNtf(FlagShipTeleportFailNtf ntf)
        {
            if (this.m_eventOnFlagShipTeleportFailNtf != null)
            {
                this.m_eventOnFlagShipTeleportFailNtf(ntf.Reason);
            }
        }

        /// <summary>
        /// Replaces the available tunnel list on every successful reply, with no version
        /// comparison, unlike the anti-teleport handler below.
        /// </summary>
        public void OnGuildAvailableTeleportTunnelInfoAck(GuildAvailableTeleportTunnelInfoAck ack)
        {
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                List<GuildTeleportTunnelEffectInfoClient> tunnelEffectInfoList = new List<GuildTeleportTunnelEffectInfoClient>();
                foreach (ProGuildTeleportTunnelInfo proInfo in ack.TunnelList)
                {
                    tunnelEffectInfoList.Add(CommonLogicUtil.Convert2GuildTeleportTunnelEffectInfoClient(proInfo));
                }
                m_lbGuild.UpdateCurrAvailableTeleportTunnelInfo(tunnelEffectInfoList);
            }
            if (this.m_eventOnGuildAvailableTeleportTunnelInfoAck != null)
            {
                this.m_eventOnGuildAvailableTeleportTunnelInfoAck(ack.Result);
            }
        }

        public void OnGuildAntiTeleportEffectInfoAck(GuildAntiTeleportEffectInfoAck ack)
        {
            if (ack.Result == (int)ProErrorCode.eSuccess)
            {
                // As with the port list, a matching version skips the conversion and update, but
                // the event below still receives the result.
                int currVersion = m_lbGuild.GetAntiTeleportEffectInfoVersion();
                if (ack.Version != currVersion)
                {
                    List<GuildAntiTeleportEffectInfo> antiTeleportEffectInfos = new List<GuildAntiTeleportEffectInfo>();
                    foreach (ProGuildAntiTeleportInfo proInfo in ack.EffectInfoList)
                    {
                        antiTeleportEffectInfos.Add(CommonLogicUtil.Convert2GuildAntiTeleportEffectInfo(proInfo));
                    }

                    m_lbGuild.UpdateGuildAntiTeleportInfoList(antiTeleportEffectInfos, ack.Version);
                }
            }
            if (this.m_eventOnGuildAntiTeleportEffectInfoAck != null)
            {
                this.m_eventOnGuildAntiTeleportEffectInfoAck(ack.Result);
            }
        }

        /// <summary>
        /// Changes no cached state; activation outcome is only forwarded as the result code.
        /// </summary>
        public void OnGuildAntiTeleportEffectActivateAck(GuildAntiTeleportEffectActivateAck ack)
        {
            if (this.m_eventOnGuildAntiTeleportEffectActivateAck != null)
            {
                this.m_eventOnGuildAntiTeleportEffectActivateAck(ack.Result);
            }
        }

        /// <summary>
        /// Each of these events receives the raw Result integer from its ack; subscribers compare
        /// it with (int)ProErrorCode.eSuccess to tell success from an error code.
        /// </summary>
        public event Action<int> EventOnGuildTradePortExtraInfoListAck;
        public event Action<int> EventOnGuildTradePortTradeInfoAck;
        public event Action<int> EventOnGuildTradeTransportInfoListAck;
        public event Action<int> EventOnGuildTradePurchaseOrderCreateAck;
        public event Action<int> EventOnGuildTradePurchaseOrderUpdateAck;
        public event Action<int> EventOnGuildTradePurchaseOrderDeleteAck;
        public event Action<int> EventOnGuildTradePurchaseOrderListInfoAck;
        public event Action<int> EventOnGuildTradeTransportCreateAck;
        public event Action<int> EventOnGuildAndSelfDynamicInfoAck;
        public event Action<int> EventOnGuildSimpleInfoGetAck;
        public event Action<int> EventOnGuildSearch4JoinAck;
    }
}

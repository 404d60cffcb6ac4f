/*
 * Builds and sends the client's guild requests over m_networkClient and handles one guild
 * acknowledgement. The requests cover loss compensation, the reinforcement end time, purchase
 * orders, the mining balance time, the moments feed, trade port purchase and transport orders,
 * fleet commands and teleport tunnels. Each Send method copies its arguments into a protocol
 * message and calls SendMessage. It logs an error and returns false if that call fails, and
 * returns true otherwise, so true means only that the message was handed to the network client.
 * Several requests attach the instance ids and versions held in the local guild cache
 * (GetLBGuild() or m_lbGuild), and one skips the network while a refresh cooldown is active.
 * OnGuildAndSelfDynamicInfoAck writes server data back into that same cache and then raises a
 * callback.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using Dest.Math;
using Debug = UnityEngine.Debug;


namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase,
        ILBPlayerContext,
        ILBPlayerContextClient,
        IPlayerInfoProvider,
        ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider,
        ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {     
        /// <summary>
        /// The bool result reports only whether SendMessage accepted the close request; any outcome
        /// on the server side is not visible here.
        /// </summary>
        public bool SendGuildCompensationCloseReq(ulong instanceId)
        {
            Debug.Log($"SendGuildCompensationCloseReq Instance Id:{instanceId}");
            var msg = new GuildCompensationCloseReq()
            {
                InstanceId = instanceId,       
            };            
            if (!m_networkClient.SendMessage(msg))
            {               
                Debug.LogError($"SendGuildCompensationCloseReq Instance Id:{instanceId} failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The LossCompensation is converted with CommonLogicUtil.Convert2ProLossCompensation
        /// before packing. itemIndex is sent unchecked, so any range rule on it is not enforced in
        /// this method.
        /// </summary>
        public bool SendGuildCompensationDonateReq(ulong instanceId, int itemIndex,LossCompensation loss)
        {
            Debug.Log($"SendGuildCompensationDonateReq Instance Id:{instanceId} itemIndex:{itemIndex}");
            var msg = new GuildCompensationDonateReq()
            {
                InstanceId = instanceId,   
                ItemIndex = itemIndex,
                Compensation = CommonLogicUtil.Convert2ProLossCompensation(loss)
            };           
            if (!m_networkClient.SendMessage(msg))
            {
                Debug.LogError($"SendGuildCompensationDonateReq Instance Id:{instanceId}  itemIndex:{itemIndex} failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same shape as the close request: only the instance id is sent, and the log text omits
        /// the "Send" prefix used by the neighbouring methods.
        /// </summary>
        public bool SendGuildCompensationConfirmReq(ulong instanceId)
        {
            Debug.Log($"GuildCompensationConfirmReq Instance Id:{instanceId}");
            var msg = new GuildCompensationConfirmReq()
            {
                InstanceId = instanceId,
            };
            if (!m_networkClient.SendMessage(msg))
            {
                Debug.LogError($"GuildCompensationConfirmReq Instance Id:{instanceId} failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The flag is packed as IsAuto. This request carries no instance id, so it is not tied to
        /// any single compensation instance.
        /// </summary>
        public bool SendGuildCompensationSetAutoReq(bool auto)
        {
            Debug.Log("SendGuildCompensationSetAutoReq:" + auto);
            var msg = new GuildCompensationSetAutoReq()
            {
                IsAuto = auto              
            };
            if (!m_networkClient.SendMessage(msg))
            {
                Debug.LogError("SendGuildCompensationSetAutoReq failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hour and minute pass through without validation. Values such as 25 or -1 reach the
        /// message unchanged, so any range checking has to happen in the caller or on the server.
        /// </summary>
        public bool SendGuildBattleReinforcementEndTimeSetReq(int endHour, int endMinuts)
        {
            Debug.Log($"SendGuildBattleReinforcementEndTimeSetReq: {endHour} {endMinuts}");
            var msg = new GuildBattleReinforcementEndTimeSetReq()
            {
                EndHour = endHour,
                EndMinuts = endMinuts
            };

            if (!m_networkClient.SendMessage(msg))
            {
                Debug.LogError("SendGuildBattleReinforcementEndTimeSetReq failed!");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports the purchase orders the client already holds, each as an instance id and version
        /// pair. If GetGuildPurchaseOrderListInfo returns null, the request still goes out with an
        /// empty Info list.
        /// </summary>
        public bool SendGuildPurchaseOrderListReq()
        {
            var req= new GuildPurchaseOrderListReq();

            var infos = GetLBGuild().GetGuildPurchaseOrderListInfo();
            if (infos != null)
            {
                // Each cached entry becomes one ProGuildPurchaseOrderVersionInfo. For example, two
                // cached orders with versions 3 and 7 produce two entries carrying those versions.
                foreach (var info in infos)
                {
                    req.Info.Add(new ProGuildPurchaseOrderVersionInfo()
                    {
                        OrderInstanceID = info.m_instanceId,
                        Version = info.m_version
                    });
                }
            }

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseOrderListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The item is identified by its auction item id, and the count is sent as given.
        /// </summary>
        public bool SendGuildPurchaseOrderCreateReq(int itemId, int itemCount)
        {
            var req = new GuildPurchaseOrderCreateReq()
            {
                AuctionItemId = itemId,
                ItemCount = itemCount
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseOrderCreateReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the item count can be changed through this request; the order is addressed by its
        /// instance id.
        /// </summary>
        public bool SendGuildPurchaseOrderModifyReq(ulong orderId, int itemCount)
        {
            var req = new GuildPurchaseOrderModifyReq()
            {
                OrderInstanceId = orderId,
                ItemCount = itemCount
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseOrderModifyReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ids are copied one by one into the repeated OrderInstanceId field, so a single request
        /// can cancel several orders. An empty array sends a request with no ids, and a null array
        /// throws at the foreach before anything is sent.
        /// </summary>
        public bool SendGuildPurchaseOrderCancelReq(UInt64[] orderId)
        {
            var req = new GuildPurchaseOrderCancelReq();
            foreach (var id in orderId)
            {
                req.OrderInstanceId.Add(id);
            }

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseOrderCancelReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The message built here is a GuildPurchaseOrderCommitForSaleReq. It carries the target
        /// order's instance id together with the auction item id and count being offered against
        /// it.
        /// </summary>
        public bool SendGuildPurchaseOrderMatchReq(ulong orderId, int  itemId, int itemCount)
        {
            var req = new GuildPurchaseOrderCommitForSaleReq()
            {
                OrderInstanceId = orderId,
                AuctionItemId = itemId,
                ItemCount = itemCount
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseOrderMatchReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Carries no parameters and no cached versions; the request itself is the whole message.
        /// </summary>
        public bool SendGuildPurchaseAuctionIdAndPriceListReq()
        {
            var req = new GuildPurchaseAuctionIdAndPriceListReq();

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildPurchaseAuctionIdAndPriceListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends a request only when the cached refresh cooldown allows one. Otherwise it answers
        /// the caller locally.
        /// </summary>
        public bool SendGuildMiningBalanceTimeInfoReq()
        {
            Debug.Log("SendGuildMiningBalanceTimeInfoReq");

            // The cooldown is checked against GetCurrServerTime(). When the check returns false,
            // no message is sent; instead onGetGuildMiningBalanceTimeInfoAck, if subscribed, is
            // invoked directly with 0. The method returns true in both the sent and the skipped
            // case, and returns false only when a send is attempted and fails.
            if (m_lbGuild.CheckMiningBalanceTimeRefreashCD(GetCurrServerTime()))
            {
                var req = new GuildMiningBalanceTimeInfoReq();

                if (!m_networkClient.SendMessage(req))
                {
                    Debug.LogError("SendMessage GuildMiningBalanceTimeInfoReq fail");
                    return false;
                }
            }
            else if (onGetGuildMiningBalanceTimeInfoAck != null)
            {
                onGetGuildMiningBalanceTimeInfoAck(0);
            }

            return true;
        }

        /// <summary>
        /// The new balance time is sent as a separate hour and minute, with no range check here.
        /// </summary>
        public bool SendGuildMiningBalanceTimeResetReq(int hour, int minute)
        {
            Debug.Log($"SendGuildMiningBalanceTimeResetReq: {hour} {minute}");

            var req = new GuildMiningBalanceTimeResetReq()
            {
                BalanceTimeHour = hour,
                BalanceTimeMinute = minute
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildMiningBalanceTimeResetReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// seqId defaults to 0 and is sent as LatestSeqId, so a caller with no known sequence id
        /// can call this without arguments.
        /// </summary>
        public bool SendGuildMomentsLatestListReq(uint seqId = 0)
        {
            Debug.Log(string.Format("SendGuildMomentsLatestListReq seqId={0}", seqId));

            var req = new GuildMomentsLatestListReq()
            {
                LatestSeqId = seqId
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage GuildMomentsLatestListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pages backward through the feed: OldestSeqId marks the oldest entry the caller has, and
        /// Count limits how many older entries are asked for.
        /// </summary>
        public bool SendGGuildMomentsOldListReq(uint seqId, int count)
        {
            Debug.Log(string.Format("SendGGuildMomentsOldListReq seqId={0} count={1}", seqId, count));

            var req = new GuildMomentsOldListReq()
            {
                OldestSeqId = seqId,
                Count = count
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGGuildMomentsOldListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// StoreItemType is cast to int for the ItemType field. Price is a long, while count and
        /// config id are ints.
        /// </summary>
        public bool SendGuildTradePurchaseOrderCreateReq(int solarSystemId, StoreItemType itemType, int configId, int count, long price)
        {
            Debug.Log(string.Format("SendGuildTradePurchaseOrderCreateReq solarSystemId={0}", solarSystemId));

            var req = new GuildTradePurchaseOrderCreateReq()
            {
                SolarSystemId = solarSystemId,
                ItemType = (int)itemType,
                ConfigId = configId,
                Count = count,
                Price = price
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePurchaseOrderCreateReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The order is addressed by instance id plus its ushort version, alongside the new count
        /// and price. The log line shows only the ids, not the count, price or version.
        /// </summary>
        public bool SendGuildTradePurchaseOrderUpdateReq(ulong instancId, int solarSystemId, int count, long price, ushort version)
        {
            Debug.Log(string.Format("SendGuildTradePurchaseOrderUpdateReq instancId={0} solarSystemId={1}", instancId, solarSystemId));

            var req = new GuildTradePurchaseOrderUpdateReq()
            {
                InstanceId = instancId,
                SolarSystemId = solarSystemId,
                Count = count,
                Price = price,
                Version = version
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePurchaseOrderUpdateReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletion sends the order's instance id, solar system and version, but no count or price.
        /// </summary>
        public bool SendGuildTradePurchaseOrderDeleteReq(ulong instancId, int solarSystemId, ushort version)
        {
            Debug.Log(string.Format("SendGuildTradePurchaseOrderDeleteReq solarSystemId={0}", solarSystemId));

            var req = new GuildTradePurchaseOrderDeleteReq()
            {
                InstanceId = instancId,
                SolarSystemId = solarSystemId,
                Version = version
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePurchaseOrderDeleteReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Besides the item filter, the request lists every cached purchase order for this item as
        /// an id and version pair.
        /// </summary>
        public bool SendGuildTradePurchaseOrderListInfoReq(StoreItemType itemType, int configId)
        {
            Debug.Log(string.Format("SendGuildTradePurchaseOrderListInfoReq itemType={0} configId={1}", itemType, configId));

            var req = new GuildTradePurchaseOrderListInfoReq()
            {
                ItemType = (int)itemType,
                ConfigId = configId
            };

            // Unlike the purchase-order list request above, there is no null check here. This
            // method therefore needs GetGuildTradePurchaseInfoListByItem to return a collection; a
            // null result would throw at the foreach.
            var purchaseInfoList = m_lbGuild.GetGuildTradePurchaseInfoListByItem(configId, itemType);
            foreach (var purchaseInfo in purchaseInfoList)
            {
                // Id carries the order's m_instanceId and Value carries its m_version. For
                // example, a cached order with version 2 adds one pair with Value 2.
                req.IdVersionList.Add(new ProUInt64IdValueInfo()
                {
                    Id = purchaseInfo.m_instanceId,
                    Value = purchaseInfo.m_version
                });
            }

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePurchaseOrderListInfoReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A transport order names its own solar system and item. It also references the purchase
        /// order it serves, through purchaseSolarSystemId and purchaseInstanceId.
        /// </summary>
        public bool SendGuildTradeTransportCreateReq(int solarSystemId, StoreItemType itemType, int configId,
             int count, long price, int purchaseSolarSystemId, ulong purchaseInstanceId)
        {
            Debug.Log(string.Format("SendGuildTradeTransportCreateReq solarSystemId={0}", solarSystemId));

            var req = new GuildTradeTransportCreateReq()
            {
                SolarSystemId = solarSystemId,
                ItemType = (int)itemType,
                ConfigId = configId,
                Count = count,
                Price = price,
                PurchaseSolarSystemId = purchaseSolarSystemId,
                PurchaseInstanceId = purchaseInstanceId
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradeTransportCreateReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends only the single ushort version supplied by the caller; nothing is read from the
        /// cache here.
        /// </summary>
        public bool SendGuildTradePortExtraInfoListReq(ushort version)
        {
            Debug.Log(string.Format("SendGuildTradePortExtraInfoListReq version={0}", version));

            var req = new GuildTradePortExtraInfoListReq()
            {
                Version = version
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePortExtraInfoListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two separate versions are sent, one for purchase data and one for transport data at the
        /// given port.
        /// </summary>
        public bool SendGuildTradePortTradeInfoReq(int solarSystemId, ushort purchaseVersion, ushort transportVersion)
        {
            Debug.Log(string.Format("SendGuildTradePortTradeInfoReq solarSystemId={0}", solarSystemId));

            var req = new GuildTradePortTradeInfoReq()
            {
                SolarSystemId = solarSystemId,
                PurchaseVersion = purchaseVersion,
                TransportVersion = transportVersion
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradePortTradeInfoReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike most requests in this file, this one takes no arguments and builds its payload
        /// entirely from the cache.
        /// </summary>
        public bool SendGuildTradeTransportInfoListReq()
        {
            Debug.Log("SendGuildTradeTransportInfoListReq");

            var req = new GuildTradeTransportInfoListReq();
            // Only the dictionary values are used. Each value's instance id and version becomes
            // one pair in TrasnportVersions, and the keys are ignored.
            foreach (var kv in m_lbGuild.GetSelfGuildTradeTransportInfoDict())
            {
                req.TrasnportVersions.Add(new ProUInt64IdValueInfo()
                {
                    Id = kv.Value.m_instanceId,
                    Value = kv.Value.m_version
                });
            }
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildTradeTransportInfoListReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exactly one of GlobalSceneId or MoveCmd is set on the request.
        /// </summary>
        public bool SendGuildFleetMembersJumpingReq(UInt64 fleetId, Vector3D junpLocation, UInt32 globalSceneId)
        {
            var req = new GuildFleetMembersJumpingReq();
            req.FleetId = fleetId;
            // A non-zero globalSceneId, for example 5, sends only the scene id, and junpLocation
            // is ignored. A value of 0 instead sends a JumpToLocation move command built from
            // junpLocation.
            if (globalSceneId != 0)
            {
                req.GlobalSceneId = globalSceneId;
            }
            else
            {
                // The location is converted with CommonLogicUtil.Convert2ProVectorDouble into the
                // command's VectorParam.
                var cmd = new ProShipMoveCmdInfo()
                {
                    MoveCmdType = (int)ProShipMoveCmdType.ShipMoveCmd_JumpToLocation,
                    VectorParam = CommonLogicUtil.Convert2ProVectorDouble(junpLocation)
                };
                req.MoveCmd = cmd;
            }

            bool isSucc = m_networkClient.SendMessage(req);
            if (!isSucc)
            {
                Debug.LogError("SendMessage SendGuildFleetMembersJumpingReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A stargate jump is expressed as a ShipMoveCmd_Jump move command whose target object is
        /// the stargate.
        /// </summary>
        public bool SendGuildFleetMembersUseStargateReq(UInt64 fleetId, int starGateId)
        {
            var req = new GuildFleetMembersUseStargateReq();
            req.FleetId = fleetId;
            var cmd = new ProShipMoveCmdInfo();
            cmd.MoveCmdType = (int)ProShipMoveCmdType.ShipMoveCmd_Jump;
            // starGateId is cast from int to uint. Under C#'s default unchecked conversion, a
            // negative id such as -1 would become 4294967295.
            cmd.TargetObjId = (uint)starGateId;
            req.MoveCmd = cmd;
            bool isSucc = m_networkClient.SendMessage(req);
            if (!isSucc)
            {
                Debug.LogError("SendMessage SendGuildFleetMembersUseStargateReq fail");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Both the fleet id and the target ship id are set in the object initializer; there is no
        /// validation before sending.
        /// </summary>
        public bool SendGuildFleetFireFocusTargetReq(UInt64 fleetId, UInt32 targetShipId)
        {
            var req = new GuildFleetFireFocusTargetReq() { TargetShipId = targetShipId , FleetId = fleetId };

            bool isSucc = m_networkClient.SendMessage(req);
            if (!isSucc)
            {
                Debug.LogError("SendMessage SendGuildFleetFireFocusTargetReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same payload as the focus-fire request, but it is sent as a GuildFleetProtectTargetReq.
        /// </summary>
        public bool SendGuildFleetProtectTargetReq(UInt64 fleetId, UInt32 targetShipId)
        {
            var req = new GuildFleetProtectTargetReq();
            req.TargetShipId = targetShipId;
            req.FleetId = fleetId;

            bool isSucc = m_networkClient.SendMessage(req);
            if (!isSucc)
            {
                Debug.LogError("SendMessage SendGuildFleetProtectTargetReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// All ids from guildIdList are appended to the repeated GuildIdList field in one AddRange
        /// call.
        /// </summary>
        public bool SendGuildSimpleInfoGetReq(List<uint> guildIdList)
        {
            var req = new GuildSimpleInfoGetReq();
            req.GuildIdList.AddRange(guildIdList);

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildSimpleInfoGetReq fail");
                return false;
            }
            return true;
        }


        /// <summary>
        /// The message type is FlagShipTeleportRandomReq, and only the destination solar system is
        /// supplied.
        /// </summary>
        public bool SendGuildFlagShipTeleportRandomReq(int destSolarSystemId)
        {
            var req = new FlagShipTeleportRandomReq() { DestSolarSystemId = destSolarSystemId };
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFlagShipTeleportRandomReq fail");
                return false;
            }
            return true;
        }


        /// <summary>
        /// The version comes from the guild cache's GetAntiTeleportEffectInfoVersion(), so the
        /// request reports which anti-teleport effect data the client holds.
        /// </summary>
        public bool SendGuildAntiTeleportEffectInfoReq()
        {
            var req = new GuildAntiTeleportEffectInfoReq()
            {
                Version = m_lbGuild.GetAntiTeleportEffectInfoVersion()
            };

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildAntiTeleportEffectInfoReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Activation names the effect instance by its ulong instance id.
        /// </summary>
        public bool SendGuildAntiTeleportEffectActivateReq(ulong instanceId)
        {
            var req = new GuildAntiTeleportEffectActivateReq()
            {
                InstanceId = instanceId
            };

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildAntiTeleportEffectActivateReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both ends of the tunnel trip are given as tunnel ids.
        /// </summary>
        public bool SendGuildMemberShipUseTeleportTunnelReq(ulong srcTeleportTunnelId, ulong destTeleportTunnelId)
        {
            var req = new GuildMemberShipUseTeleportTunnelReq()
            {
                SrcTeleportTunnelId = srcTeleportTunnelId,
                DestTeleportTunnelId = destTeleportTunnelId
            };

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildMemberShipUseTeleportTunnelReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the destination tunnel is sent; no source tunnel is included.
        /// </summary>
        public bool SendGuildMemberFlagShipTeleportAccuratelyReq(ulong destTeleportTunnelId)
        {
            var req = new GuildMemberFlagShipTeleportAccuratelyReq()
            {
                DestTeleportTunnelId = destTeleportTunnelId
            };
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildMemberFlagShipTeleportAccuratelyReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Carries no parameters.
        /// </summary>
        public bool SendGuildAvailableTeleportTunnelInfoReq()
        {
            var req = new GuildAvailableTeleportTunnelInfoReq();
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildAvailableTeleportTunnelInfoReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the server's reply carrying both guild and own-member dynamic info. A Result of
        /// 0 is treated as success. On success, both payloads are converted and stored in
        /// m_lbGuild. On any other Result, an error is logged and the cache is left unchanged.
        /// </summary>
        private void OnGuildAndSelfDynamicInfoAck(GuildAndSelfDynamicInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildAndSelfDynamicInfoAck msg.Result = {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The guild's dynamic info is stored before the player's own member info. Both
                // updates finish before the callback runs.
                m_lbGuild.UpdateGuildDynamicInfo(CommonLogicUtil.Convert2GuildDynamicInfo(ack.GuildDynamicInfo));
                m_lbGuild.UpdateSelfMemberDynamicInfo(CommonLogicUtil.Convert2GuildMemberDynamicInfo(ack.SelfDynamicInfo));
            }
            else
            {
                Debug.LogError($"OnGuildAndSelfDynamicInfoAck error : msg.Result == {ack.Result}");
            }

            // The callback fires on both success and failure with ack.Result. Because it runs
            // after the cache update, a subscriber that reads m_lbGuild on a 0 result sees the new
            // data.
            if(onGetDynamicInfoResp != null)
            {
                onGetDynamicInfoResp(ack.Result);
            }
        }
    }
}

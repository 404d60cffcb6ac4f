/*
 * Converts protocol messages from the server into the client's guild, trade, fleet and flagship
 * objects, with one reverse conversion that turns a fleet member back into its message form. Each
 * converter copies fields one to one. Along the way it casts ints to enums, narrows some sequence
 * and version numbers to ushort, and turns tick counts into DateTime values. Larger objects are
 * built by calling smaller converters: the hangar converter calls the flagship converter once per
 * ship, and the member converter calls the member dynamic converter. Apart from the bit set
 * converter, every converter here reads its argument directly, so a null top-level message raises
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Bits that a bit set read from the server can hold at least; a longer list raises it.
        /// </summary>
        private const int BitArrayExDefaultMaxSize = 65535;

        /// <summary>
        /// Builds a bit set from the server's packed form: each ulong carries 64 bits, least
        /// significant first, so bit i of element k is index k * 64 + i.
        /// </summary>
        public static BitArrayEx Convert2BitArrayEx(List<ulong> proBits)
        {
            // A null list counts as zero bits, and each ulong adds 64, so three elements give 192
            // bits of data.
            int bitCount = proBits == null ? 0 : proBits.Count * 64;
            // The set takes the larger of the default size and the data size. Three elements give
            // max(65535, 192) = 65535, while 1025 elements give 65600, so every incoming bit has
            // room.
            BitArrayEx bitArray = new BitArrayEx(Math.Max(BitArrayExDefaultMaxSize, bitCount));
            // Null input returns an empty set of the default size rather than null, so callers can
            // test bits without a null check.
            if (proBits == null)
            {
                return bitArray;
            }
            for (int k = 0; k < proBits.Count; k++)
            {
                ulong unit = proBits[k];
                // Each step shifts the unit right by one bit and the loop stops once no set bits
                // remain, so high zero bits cost nothing. Because ulong shifts fill with zeros, it
                // ends within 64 steps. For example, element 1 holding 5 (binary 101) sets indices
                // 64 and 66.
                for (int i = 0; unit != 0; i++, unit >>= 1)
                {
                    if ((unit & 1UL) != 0)
                    {
                        bitArray.SetValue(k * 64 + i, true);
                    }
                }
            }
            return bitArray;
        }

        /// <summary>
        /// Copies the item id and price of one NPC shop entry unchanged.
        /// </summary>
        public static TradeNpcShopItemInfo Convert2TradeNpcShopItemInfo(ProTradeNpcShopItemInfo proInfo)
        {
            return new TradeNpcShopItemInfo
            {
                m_tradeItemId = proInfo.TradeItemId,
                m_price = proInfo.Price
            };
        }

        /// <summary>
        /// A trade item an NPC lists, with its price now and before the last refresh; an entry
        /// without its NPC gets no NpcDNId.
        /// </summary>
        public static TradeListItemInfo Convert2TradeListItemInfo(ProTradeListItemInfo proInfo)
        {
            // A null TradeNpcDNId is never passed to Convert2NpcDNId and leaves m_tradeNpcDNId
            // null. Both prices are copied as sent, with no comparison between them.
            return new TradeListItemInfo
            {
                m_tradeItemId = proInfo.TradeItemId,
                m_tradeNpcDNId = proInfo.TradeNpcDNId != null ? Convert2NpcDNId(proInfo.TradeNpcDNId) : null,
                m_currPrice = proInfo.CurrPrice,
                m_oldPrice = proInfo.OldPrice
            };
        }

        /// <summary>
        /// Guild-wide counters are copied unchanged, and Seq keeps its full width here, unlike the
        /// member form below.
        /// </summary>
        public static GuildDynamicInfo Convert2GuildDynamicInfo(ProGuildDynamicInfo proInfo)
        {
            return new GuildDynamicInfo
            {
                m_seq = proInfo.Seq,
                m_contribution = proInfo.Contribution,
                m_contributionCurrWeek = proInfo.ContributionCurrWeek,
                m_donateTradeMoneyToday = proInfo.DonateTradeMoneyToday,
                m_compensationDonateToday = proInfo.CompensationDonateToday,
                m_guildEvaluateScore = proInfo.GuildEvaluateScore,
                m_informationPointCurrWeek = proInfo.InformationPointCurrWeek
            };
        }

        public static GuildMemberDynamicInfo Convert2GuildMemberDynamicInfo(ProGuildMemberDynamicInfo proInfo)
        {
            // Seq is cast to ushort, so if the message field is wider, a value above 65535 keeps
            // only its low 16 bits in an unchecked context: 65537 becomes 1.
            return new GuildMemberDynamicInfo
            {
                m_seq = (ushort)proInfo.Seq,
                m_contribution = proInfo.Contribution,
                m_contributionCurrWeek = proInfo.ContributionCurrWeek,
                m_donateTradeMoneyToday = proInfo.DonateTradeMoneyToday,
                m_compensationDonateToday = proInfo.CompensationDonateToday,
                m_informationPointCurrWeek = proInfo.InformationPointCurrWeek,
                m_currDrivingFlagShipHangarSolarSystemId = proInfo.CurrDrivingFlagShipHangarSolarSystemId
            };
        }

        /// <summary>
        /// The member's basic, dynamic and runtime parts come flattened in one message.
        /// </summary>
        public static GuildMemberInfo Convert2GuildMemberInfo(ProGuildMemberInfo proInfo)
        {
            // Job ids arrive as ints and are cast without validation, so an id outside
            // GuildJobType still becomes an enum value holding that number.
            var jobs = new List<GuildJobType>();
            foreach (int job in proInfo.Jobs)
            {
                jobs.Add((GuildJobType)job);
            }
            var member = new GuildMemberInfo();
            // Each part takes its own sequence number from a separate message field (BasicSeq,
            // DynamicInfo.Seq, RuntimeSeq). All times in this method are tick counts: 0 gives
            // DateTime.MinValue, and new DateTime(long) throws ArgumentOutOfRangeException for a
            // negative count or one past DateTime.MaxValue.
            member.m_basicInfo = new GuildMemberBasicInfo
            {
                m_gameUserId = proInfo.GameUserId,
                m_seq = (ushort)proInfo.BasicSeq,
                m_jobs = jobs,
                m_joinTime = new DateTime(proInfo.JoinTime),
                m_guildFleetId = proInfo.GuildFleetId
            };
            // A missing dynamic part yields a default GuildMemberDynamicInfo rather than null, so
            // m_dynamicInfo is always set after this call.
            member.m_dynamicInfo = proInfo.DynamicInfo == null ? new GuildMemberDynamicInfo() : Convert2GuildMemberDynamicInfo(proInfo.DynamicInfo);
            member.m_runtimeInfo = new GuildMemberRuntimeInfo
            {
                m_seq = (ushort)proInfo.RuntimeSeq,
                m_name = proInfo.Name,
                m_level = proInfo.Level,
                m_profession = (ProfessionType)proInfo.Profession,
                m_avatarId = proInfo.AvatarId,
                m_locateSolorSystem = proInfo.LocateSolarSystem,
                m_evaluateScore = proInfo.EvaluateScore,
                m_lastOnlineTime = new DateTime(proInfo.LastOnlineTime),
                m_isOnline = proInfo.IsOnline,
                m_currSolarSystemId = proInfo.CurrSolarSystemId,
                m_currShipConfigId = proInfo.CurrShipConfigId,
                m_isInSpace = proInfo.IsInSpace,
                m_lastReadGuildMomentsTime = new DateTime(proInfo.LastReadGuildMomentsTime)
            };
            // The leave time sits on the member itself, outside all three parts.
            member.m_lastLeaveGuildTime = new DateTime(proInfo.LastLeaveGuildTime);
            return member;
        }

        public static GuildJoinApplyViewInfo Convert2GuildJoinApplyViewInfo(ProGuildJoinApplyViewInfo proInfo)
        {
            // The basic part is always built, but an apply without player info leaves
            // m_playerSimplestInfo null.
            return new GuildJoinApplyViewInfo
            {
                m_basicInfo = new GuildJoinApplyBasicInfo
                {
                    m_playerGameUserId = proInfo.PlayerGameUserId,
                    m_time = new DateTime(proInfo.Time)
                },
                m_playerSimplestInfo = proInfo.PlayerInfo == null ? null : Convert2PlayerSimplestInfo(proInfo.PlayerInfo)
            };
        }

        /// <summary>
        /// This is the inverse of Convert2ProGuildFleetMemberBasicInfo: both copy the same four
        /// fields, so converting there and back gives equal values.
        /// </summary>
        public static GuildFleetMemberInfo Convert2GuildFleetMemberInfo(ProGuildFleetMemberBasicInfo proInfo)
        {
            return new GuildFleetMemberInfo
            {
                m_memberGameUserId = proInfo.GameUserId,
                m_memberPosition = proInfo.Position,
                m_navigatorSubstituteSeq = proInfo.NavigatorSubstituteSeq,
                m_fireControllerSubstituteSeq = proInfo.FireControllerSubstituteSeq,
            };
        }

        /// <summary>
        /// A fleet's details: its basic info with its members, and the members' ships and places.
        /// </summary>
        public static GuildFleetInfo Convert2GuildFleetInfo(GuildFleetDetailInfoAck proInfo, out List<GuildFleetMemberDynamicInfo> dynamicInfoList)
        {
            var fleetInfo = new GuildFleetInfo
            {
                m_fleetInstanceId = proInfo.FleetId,
                m_fleetSeqId = proInfo.FleetSeqId,
                m_fleetCustomName = proInfo.FleetCustomName,
                m_formationConfId = proInfo.FormationConfId,
                m_allowToJoinFleetManual = proInfo.AllowToJoinFleetManual,
                m_isFormationActive = proInfo.IsFormationActive,
            };
            // Members are appended in message order to the list the new fleet object already
            // holds, rather than assigned as a new list.
            fleetInfo.m_fleetMemberList.AddRange(proInfo.MemberList.ConvertAll(Convert2GuildFleetMemberInfo));
            // Per-member ship and location data is not stored on the fleet; it goes back only
            // through dynamicInfoList, so a caller that drops it loses that data. Entries keep
            // message order and carry each member's game user id for matching.
            dynamicInfoList = proInfo.MemberDynamicInfoList.ConvertAll(proDynamic => new GuildFleetMemberDynamicInfo
            {
                m_gameUserId = proDynamic.GameUserId,
                m_currShipConfigId = proDynamic.CurrShipConfigId,
                m_currShipLocation = proDynamic.CurrShipLocation,
                m_isInSpace = proDynamic.IsInSpace,
            });
            return fleetInfo;
        }

        public static ProGuildFleetMemberBasicInfo Convert2ProGuildFleetMemberBasicInfo(GuildFleetMemberInfo memberInfo)
        {
            return new ProGuildFleetMemberBasicInfo
            {
                GameUserId = memberInfo.m_memberGameUserId,
                Position = memberInfo.m_memberPosition,
                NavigatorSubstituteSeq = memberInfo.m_navigatorSubstituteSeq,
                FireControllerSubstituteSeq = memberInfo.m_fireControllerSubstituteSeq
            };
        }

        public static GuildSimpleRuntimeInfo Convert2GuildSimpleRuntimeInfo(ProGuildSimpleRuntimeInfo proInfo)
        {
            // The version is narrowed to ushort in the same way as the member sequence numbers.
            return new GuildSimpleRuntimeInfo
            {
                m_memberCount = proInfo.MemberCount,
                m_onlineMemberCount = proInfo.OnlineMemberCount,
                m_occupySolorSystemCount = proInfo.OccupySolarSystemCount,
                m_version = (ushort)proInfo.Version
            };
        }

        public static GuildCurrencyInfo Convert2GuildCurrencyInfo(ProGuildCurrencyInfo proInfo)
        {
            return new GuildCurrencyInfo
            {
                m_tradeMoney = proInfo.TradeMoney,
                m_informationPoint = proInfo.InformationPoint,
                m_tacticalPoint = proInfo.TacticalPoint
            };
        }

        /// <summary>
        /// A tunnel opened by a flagship also carries the flagship's scene and guild code name.
        /// </summary>
        public static GuildTeleportTunnelEffectInfoClient Convert2GuildTeleportTunnelEffectInfoClient(ProGuildTeleportTunnelInfo proInfo)
        {
            // These five fields are set for every tunnel, whoever created it.
            var info = new GuildTeleportTunnelEffectInfoClient
            {
                m_instanceId = proInfo.InstanceId,
                m_solarSystemId = proInfo.SolarSystemId,
                m_teleportDistance = proInfo.TeleportDistance,
                m_isCreatedByFlagShip = proInfo.IsCreatedByFlagShip,
                m_isLimitedByAntiTeleport = proInfo.IsLimitedByAntiTeleport
            };
            // Flagship scene and guild code name are read only for flagship tunnels. For other
            // tunnels, those message fields are ignored and m_flagShipExtraInfo is not assigned
            // here.
            if (proInfo.IsCreatedByFlagShip)
            {
                info.m_flagShipExtraInfo = new GuildFlagShipTeleportEffectExtraInfo
                {
                    m_flagShipSceneConfId = proInfo.FlagShipSceneConfId,
                    m_flagShipGuildCodeName = proInfo.FlagShipGuildCodeName
                };
            }
            return info;
        }

        public static GuildAntiTeleportEffectInfo Convert2GuildAntiTeleportEffectInfo(ProGuildAntiTeleportInfo proInfo)
        {
            // Start, end and cooldown end are separate tick counts, converted without any check of
            // their order.
            return new GuildAntiTeleportEffectInfo
            {
                m_instanceId = proInfo.InstanceId,
                m_solarSystemId = proInfo.SolarSystemId,
                m_antiTeleportEffectStartTime = new DateTime(proInfo.EffectStartTime),
                m_antiTeleportEffectEndTime = new DateTime(proInfo.EffectEndTime),
                m_antiTeleportEffectCDEndTime = new DateTime(proInfo.EffectCDEndTime)
            };
        }

        public static GuildPurchaseOrderInfo Convert2GuildPurchaseOrderInfo(ProGuildPurchaseOrderInfo proInfo)
        {
            var info = new GuildPurchaseOrderInfo
            {
                m_auctionItemId = proInfo.AuctionItemId,
                m_restItemCount = proInfo.RestItemCount,
                m_instanceId = proInfo.InstanceId,
                m_addUpCount = proInfo.AddUpCount,
                m_version = proInfo.Version
            };
            // Logs are appended in message order, with type and operator job cast from ints
            // without range checks.
            foreach (ProGuildPurchaseLogInfo proLog in proInfo.LogList)
            {
                info.m_logList.Add(new GuildPurchaseLogInfo
                {
                    m_type = (GuildPurchaseLogType)proLog.Type,
                    m_operatorJob = (GuildJobType)proLog.OperatorJob,
                    m_operatorName = proLog.OperatorName,
                    m_addUpCount = proLog.AddUpCount,
                    m_restCount = proLog.RestCount,
                    m_time = new DateTime(proLog.Time),
                    m_completedCount = proLog.CompletedCount
                });
            }
            return info;
        }

        /// <summary>
        /// A flagship hangar: its basic info, its ships and the versions of both.
        /// </summary>
        public static GuildFlagShipHangarDetailInfo Convert2GuildFlagShipHangarDetailInfo(ProGuildFlagShipHangarDetailInfo proInfo)
        {
            // m_shipList starts as a new empty list and is filled in the loop below.
            var info = new GuildFlagShipHangarDetailInfo
            {
                m_instanceId = proInfo.InstanceId,
                m_basicInfo = new GuildFlagShipHangarBasicInfo
                {
                    m_solarSystemId = proInfo.SolarSystemId,
                    m_buildingInstanceId = proInfo.BuildingInstanceId,
                    m_buildingLevel = proInfo.BuildingLevel,
                    m_isDestroyed = proInfo.IsDestroyed,
                    m_isRecycled = proInfo.IsRecycled,
                    m_deployedTime = new DateTime(proInfo.DeployedTime)
                },
                m_shipList = new List<GuildStaticFlagShipInstanceInfo>(),
                m_basicInfoVersion = proInfo.BasicInfoVersion,
                m_shipListVersion = proInfo.ShipListVersion
            };
            // Each ship goes through Convert2GuildStaticFlagShipInstanceInfo, keeping message
            // order.
            foreach (ProGuildFlagShipDetailInfo proShip in proInfo.ShipList)
            {
                info.m_shipList.Add(Convert2GuildStaticFlagShipInstanceInfo(proShip));
            }
            return info;
        }

        public static GuildStaticFlagShipInstanceInfo Convert2GuildStaticFlagShipInstanceInfo(ProGuildFlagShipDetailInfo proInfo)
        {
            // m_moduleSlotList is a new copy of the message's slot list, so later changes to
            // either list do not show in the other. A missing captain leaves m_captainInfo null,
            // and ShipState is cast from an int.
            var info = new GuildStaticFlagShipInstanceInfo
            {
                m_instanceId = proInfo.InstanceId,
                m_shipConfId = proInfo.ShipConfId,
                m_shipName = proInfo.ShipName,
                m_isDestroyed = proInfo.IsDestroyed,
                m_currFuel = proInfo.CurrFuel,
                m_moduleSlotList = new List<int>(proInfo.ModuleSlotList),
                m_armorCurr = proInfo.ArmorCurr,
                m_shieldCurr = proInfo.ShieldCurr,
                m_shipHangarIndex = proInfo.ShipHangarIndex,
                m_isDeleted = proInfo.IsDeleted,
                m_unpackTime = new DateTime(proInfo.UnpackTime),
                m_storeItemIndex = proInfo.StoreItemIndex,
                m_captainInfo = proInfo.CaptainInfo == null ? null : Convert2PlayerSimplestInfo(proInfo.CaptainInfo),
                m_solarSystemId = proInfo.SolarSystemId,
                m_shipState = (ShipState)proInfo.ShipState,
                m_shipDestroyedTime = new DateTime(proInfo.ShipDestroyedTime),
                m_offLineBufList = new List<OffLineBufInfo>()
            };
            // Offline buffs start from an empty list, which stays empty when the message has none.
            // Each buff keeps its config id and life end time.
            foreach (ProOffLineBufInfo proBuf in proInfo.OffLineBufList)
            {
                info.m_offLineBufList.Add(new OffLineBufInfo
                {
                    m_configId = proBuf.ConfigId,
                    m_lifeEndTime = new DateTime(proBuf.LifeEndTime)
                });
            }
            return info;
        }
    }
}

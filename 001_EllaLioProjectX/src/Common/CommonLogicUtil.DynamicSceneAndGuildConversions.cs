/*
 * Picks positions for dynamic scenes inside a solar system, and converts guild, alliance, trade
 * and benefit records between game-side objects and Protocol messages. The location path reads a
 * radius band from config, and some location types override that band. It then either places a
 * point on a random ring around the star or asks a planet helper for a position, and finally snaps
 * the result to a grid cell centre. The loose variant widens the requested location type and
 * near-celestial type through ref parameters before calling the strict one, so repeated calls
 * relax a request step by step. The conversions mostly come in pairs, one for each direction:
 * times cross as DateTime ticks, enums cross as ints, and nested lists are converted item by item
 * in order.
 */
using System;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Returns a grid-cell centre for a dynamic scene. The radius band comes from the
        /// location's config, some location types replace it, and planet-based types look for a
        /// reference planet whose orbit lies inside the band. nearCelestialType is only used when a
        /// reference planet is found; ring placement ignores it.
        /// </summary>
        public static Vector3D GetRandomLocationForDynamicScene(GDBSolarSystemInfo solarSystemInfo, IConfigDataLoader configDataLoader, DynamicSceneLocationType locationType, System.Random rand, DynamicSceneNearCelestialType nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_None)
        {
            // The config is looked up by the enum's integer value, so config ids must follow the
            // DynamicSceneLocationType numbering. Only element 0 of OrbitRadiusRange is read, so
            // further entries have no effect here.
            ConfigDataDynamicSceneLocationInfo configData = configDataLoader.GetConfigDataDynamicSceneLocationInfo((int)locationType);
            double minRadius = configData.OrbitRadiusRange[0].MinOrbitRadius;
            double maxRadius = configData.OrbitRadiusRange[0].MaxOrbitRadius;
            // Stays null except in the four planet-based cases, and whether it is null decides
            // which placement branch runs after the switch.
            GDBPlanetInfo referencePlanetInfo = null;
            switch (locationType)
            {
                case DynamicSceneLocationType.DynamicSceneLocationType_CloseToSun:
                    {
                        // The band collapses to one radius, one and a half star radii out. For
                        // example, a star radius of 700000 gives 1050000 for both bounds, so the
                        // scene lands on a ring of exactly that radius. The float cast and float
                        // literal mean the product is computed in single precision before it
                        // widens back to double.
                        minRadius = (float)solarSystemInfo.Star.Radius * 1.5f;
                        maxRadius = minRadius;
                    }
                    break;
                // Random keeps the configured band unchanged, so the point goes on a random ring
                // around the star within that band.
                case DynamicSceneLocationType.DynamicSceneLocationType_Random:
                    {

                    }
                    break;
                case DynamicSceneLocationType.DynamicSceneLocationType_NearSun:
                case DynamicSceneLocationType.DynamicSceneLocationType_EearthLike:
                case DynamicSceneLocationType.DynamicSceneLocationType_Gaint:
                case DynamicSceneLocationType.DynamicSceneLocationType_FarSun:
                    {
                        // The predicate captures minRadius and maxRadius, which still hold the
                        // configured band here because these cases never reassign them. Both
                        // bounds are inclusive.
                        referencePlanetInfo = GetRandomPlanetFromSolarSystemInfo(rand, solarSystemInfo, (planet)=>{
                            return planet.OrbitRadius >= minRadius && planet.OrbitRadius <= maxRadius;
                        });
                        // When no planet's orbit fits the band, an error is logged and any planet
                        // is chosen uniformly. The scene is still placed relative to a planet
                        // rather than on a ring.
                        if (referencePlanetInfo == null)
                        {
                            CommonLogHelper.LogImp.ErrorLog(false, "ServerSolarSystem::GetRamdomLocationForDynamicScene error, can not find planet for radius range [{0},{1}]", minRadius.ToString(), maxRadius.ToString());
                            referencePlanetInfo = solarSystemInfo.Planets[rand.Next(solarSystemInfo.Planets.Count)];
                        }
                    }
                    break;
                // Outer, like Random, uses the configured band unchanged and gets ring placement.
                case DynamicSceneLocationType.DynamicSceneLocationType_Outer:
                    {

                    }
                    break;
                case DynamicSceneLocationType.DynamicSceneLocationType_AsteroidBelt:
                    {
                        // The belt band extends Width on each side of the belt's orbit radius, so
                        // it is twice Width across. For example, orbit 5e8 and width 1e7 give the
                        // range [4.9e8, 5.1e8].
                        minRadius = solarSystemInfo.AsteroidBeltInfo.OrbitRadius - solarSystemInfo.AsteroidBeltInfo.Width;
                        maxRadius = solarSystemInfo.AsteroidBeltInfo.OrbitRadius + solarSystemInfo.AsteroidBeltInfo.Width;
                    }
                    break;
                default:
                    // Unknown location types are logged but not rejected: they keep the configured
                    // band and get ring placement like Random.
                    CommonLogHelper.LogImp.ErrorLog(false, "ServerSolarSystem::GetRamdomLocationForDynamicScene locationType={0} error", locationType);
                    break;
            }

            double retX = 0;
            double retY = 0;
            double retZ = 0;
            if (referencePlanetInfo == null)
            {
                // The radius is uniform within the band. With a band of [2e8, 4e8] and NextDouble
                // returning 0.25, the radius is 2.5e8. When both bounds are equal, as for
                // CloseToSun, the radius is exactly that value.
                double orbitRadius = rand.NextDouble() * (maxRadius - minRadius) + minRadius;
                // The angle is uniform over a full turn, and the ring lies in the X-Z plane, with
                // X from the cosine and Z from the sine.
                double orbitStarAngle = rand.NextDouble() * System.Math.PI * 2;
                retX = orbitRadius * System.Math.Cos(orbitStarAngle);
                int yGridRange = 5;
                // Y is a whole number of 3e+06 steps. NextDouble times 11 minus 5 lies in [-5, 6),
                // and the int cast truncates toward zero. Steps therefore run from -4 to 5, with
                // -5 only when NextDouble returns exactly 0. Step 0 takes the whole (-1, 1) span,
                // twice the width of any other step.
                retY = (int)(rand.NextDouble() * (2 * yGridRange + 1) - yGridRange) * 3e+06;
                retZ = orbitRadius * System.Math.Sin(orbitStarAngle);
            }
            else
            {
                // For planet-based types the whole position comes from this helper, which receives
                // the chosen planet, nearCelestialType and the same random source.
                Vector3D remotePosInUniverse = GetUniversePosForPlanetByNearCelestialType(rand, referencePlanetInfo, nearCelestialType);
                retX = remotePosInUniverse.x;
                retY = remotePosInUniverse.y;
                retZ = remotePosInUniverse.z;
            }

            // The point is snapped to a grid: its cell index is taken with cell size 3e+06, and
            // that cell's centre is returned. Any two raw points in the same cell give the same
            // result. The same size is passed to both calls so the index and the centre refer to
            // the same grid.
            var gridIndex = CommonDefine_SolarSystemUtil.GetGridIndexForPoint(3e+06, new Vector3D(retX, retY, retZ));
            Vector3D ret = CommonDefine_SolarSystemUtil.GetGridCenterPosByIndex(3e+06, gridIndex);
            return ret;
        }

        /// <summary>
        /// Relaxes the requested placement by one step, then places the scene with
        /// GetRandomLocationForDynamicScene. Both enums are ref parameters, so the caller sees the
        /// loosened values and can call again to relax further. For example, CloseToDawnSide
        /// becomes NearDawnSide, then Near, then None with location Random.
        /// </summary>
        public static Vector3D GetLooseRandomLocationForDynamicScene(GDBSolarSystemInfo solarSystemInfo, IConfigDataLoader configDataLoader, ref DynamicSceneLocationType locationType, System.Random rand, ref DynamicSceneNearCelestialType nearCelestialType)
        {
            // Location types that place the scene on a ring around the star collapse straight to
            // Random with no near-celestial constraint. Any near type the caller passed is
            // discarded.
            if (locationType == DynamicSceneLocationType.DynamicSceneLocationType_Random ||
                locationType == DynamicSceneLocationType.DynamicSceneLocationType_CloseToSun ||
                locationType == DynamicSceneLocationType.DynamicSceneLocationType_AsteroidBelt ||
                locationType == DynamicSceneLocationType.DynamicSceneLocationType_Outer)
            {
                locationType = DynamicSceneLocationType.DynamicSceneLocationType_Random;
                nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_None;
            }
            else
            {
                // Planet-based location types keep their location and loosen only the near type.
                // Values without a case, including None, pass through unchanged, so such a request
                // is not loosened any further by this method.
                switch (nearCelestialType)
                {
                    // Each CloseTo variant loosens to the matching Near variant, keeping the same
                    // side.
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseTo:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_Near;
                        break;
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToDawnSide:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearDawnSide;
                        break;
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToShadowSide:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearShadowSide;
                        break;
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_CloseToSunSide:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearSunSide;
                        break;
                    // Any side-specific Near value, and NearMoon, drops to plain Near.
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearSunSide:
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearDawnSide:
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearShadowSide:
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_NearMoon:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_Near;
                        break;
                    // Plain Near is the last planet step: the planet requirement is removed, and
                    // placement becomes a random ring using Random's configured band.
                    case DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_Near:
                        nearCelestialType = DynamicSceneNearCelestialType.DynamicSceneNearCelestialType_None;
                        locationType = DynamicSceneLocationType.DynamicSceneLocationType_Random;
                        break;
                }
            }

            // The possibly loosened values are passed on, so the location returned matches what
            // the caller now sees in its ref arguments.
            return GetRandomLocationForDynamicScene(solarSystemInfo, configDataLoader, locationType, rand, nearCelestialType);
        }

        /// <summary>
        /// Returns true when any bit of the flag is set in the buff config's GamePlayFlag. For
        /// example, GamePlayFlag 6 (binary 110) against flag 4 gives 4, so true, and against flag 1
        /// gives 0, so false. A flag value combining several bits matches if just one of them is
        /// present.
        /// </summary>
        public static bool TestBufGamePlayFlag(ConfigDataBufInfo bufConfInfo, BufGamePlayFlag flag)
        {
            return 0 != (bufConfInfo.GamePlayFlag & (int)flag);
        }

        /// <summary>
        /// Times are sent as DateTime ticks, and each item is converted and appended to the
        /// message's item list in source order.
        /// </summary>
        public static Protocol.ProGuildBenefitsSovereignty Convert2ProGuildSovereigntyBenefits(GuildSovereigntyBenefitsInfo benefits)
        {
            var info = new Protocol.ProGuildBenefitsSovereignty
            {
                InstanceId = benefits.m_instanceId, 
                GuildId = benefits.m_guildId, 
                CreateTime = benefits.m_createTime.Ticks, 
                ExpireTime = benefits.m_expireTime.Ticks, 
                ConfigId = benefits.m_configId
            };
            foreach (var v in benefits.m_itemList)
            {
                info.ItemList.Add(Convert2ProSimpleItemInfoWithCount(v));
            }
            return info;
        }

        /// <summary>
        /// Same shape as the sovereignty conversion, plus the information point threshold value.
        /// </summary>
        public static Protocol.ProGuildBenefitsInformationPoint Convert2ProGuildInformationPointBenefits(GuildInformationPointBenefitsInfo benefits)
        {
            var info = new Protocol.ProGuildBenefitsInformationPoint
            {
                InstanceId = benefits.m_instanceId, 
                GuildId = benefits.m_guildId, 
                CreateTime = benefits.m_createTime.Ticks, 
                ExpireTime = benefits.m_expireTime.Ticks, 
                InformationPointThreshold = benefits.m_informationPointThresholdValue, 
                ConfigId = benefits.m_configId
            };
            foreach (var v in benefits.m_itemList)
            {
                info.ItemList.Add(Convert2ProSimpleItemInfoWithCount(v));
            }
            return info;
        }

        /// <summary>
        /// Common benefits also carry a sub-type sent as its int value, and a text template id with
        /// its parameter list. The parameters are converted one by one, so their order matches the
        /// template's placeholders.
        /// </summary>
        public static Protocol.ProGuildBenefitsCommon Convert2ProGuildCommonBenefits(GuildCommonBenefitsInfo benefits)
        {
            var info = new Protocol.ProGuildBenefitsCommon
            {
                InstanceId = benefits.m_instanceId, 
                GuildId = benefits.m_guildId, 
                CreateTime = benefits.m_createTime.Ticks, 
                ExpireTime = benefits.m_expireTime.Ticks, 
                SubType = (int)benefits.m_subType, 
                ContentTemplateId = benefits.m_textTemplateId, 
                ConfigId = benefits.m_configId
            };
            foreach (var v in benefits.m_itemList)
            {
                info.ItemList.Add(Convert2ProSimpleItemInfoWithCount(v));
            }
            foreach (var v in benefits.m_textTemplateParamList)
            {
                info.ContentFormatStrParamList.Add(Convert2ProFormatStringParamInfo(v));
            }

            return info;
        }

        /// <summary>
        /// Rebuilds the game-side record from the message. new DateTime(ticks) recreates the times
        /// with DateTimeKind.Unspecified, so the tick value survives a round trip but the Kind does
        /// not. An out-of-range tick count makes the DateTime constructor throw. A SubType with no
        /// matching enum member is still cast without error.
        /// </summary>
        public static GuildCommonBenefitsInfo Convert2GuildCommonBenefits(Protocol.ProGuildBenefitsCommon proBenefits)
        {
            var info = new GuildCommonBenefitsInfo
            {
                m_instanceId = proBenefits.InstanceId, 
                m_guildId = proBenefits.GuildId, 
                m_createTime = new DateTime(proBenefits.CreateTime), 
                m_expireTime = new DateTime(proBenefits.ExpireTime), 
                m_subType = (GuildBenefitsSubType)proBenefits.SubType, 
                m_textTemplateId = proBenefits.ContentTemplateId, 
                m_configId = proBenefits.ConfigId
            };
            // Items are appended to the list the new object already holds, rather than that list
            // being replaced.
            foreach (var v in proBenefits.ItemList)
            {
                info.m_itemList.Add(Convert2SimpleItemInfoWithCount(v));
            }
            foreach (var v in proBenefits.ContentFormatStrParamList)
            {
                info.m_textTemplateParamList.Add(Convert2FormatStringParamInfo(v));
            }

            return info;
        }

        /// <summary>
        /// Only items are rebuilt here; this record type carries no text template parameters,
        /// unlike the common variant.
        /// </summary>
        public static GuildInformationPointBenefitsInfo Convert2GuildInformationPointBenefits(Protocol.ProGuildBenefitsInformationPoint proBenefits)
        {
            var info = new GuildInformationPointBenefitsInfo
            {
                m_instanceId = proBenefits.InstanceId, 
                m_guildId = proBenefits.GuildId, 
                m_createTime = new DateTime(proBenefits.CreateTime), 
                m_expireTime = new DateTime(proBenefits.ExpireTime), 
                m_informationPointThresholdValue = proBenefits.InformationPointThreshold, 
                m_configId = proBenefits.ConfigId
            };
            foreach (var v in proBenefits.ItemList)
            {
                info.m_itemList.Add(Convert2SimpleItemInfoWithCount(v));
            }
            return info;
        }

        /// <summary>
        /// Rebuilds a sovereignty record, with the same tick-based time handling as the other
        /// benefit conversions.
        /// </summary>
        public static GuildSovereigntyBenefitsInfo Convert2GuildSovereigntyBenefits(Protocol.ProGuildBenefitsSovereignty proBenefits)
        {
            var info = new GuildSovereigntyBenefitsInfo
            {
                m_instanceId = proBenefits.InstanceId, 
                m_guildId = proBenefits.GuildId, 
                m_createTime = new DateTime(proBenefits.CreateTime), 
                m_expireTime = new DateTime(proBenefits.ExpireTime), 
                m_configId = proBenefits.ConfigId
            };
            foreach (var v in proBenefits.ItemList)
            {
                info.m_itemList.Add(Convert2SimpleItemInfoWithCount(v));
            }

            return info;
        }

        /// <summary>
        /// Rewrites the item in place so that a mineral drops as its zipped form: the config id
        /// becomes the mineral config's ZipMineralId and the type becomes Normal. Items of any
        /// other type, and minerals with no config entry, are left untouched.
        /// </summary>
        public static void ConvertMineral2ZipMineralForDrop(ItemInfo item)
        {
            // Checking the type first keeps the mineral table lookup to mineral items, whose
            // config ids index that table.
            if (item.m_type != StoreItemType.StoreItemType_Mineral)
            {
                return;
            }

            // Uses the shared ConfigDataHelper loader rather than one passed in by the caller.
            ConfigDataMineralTypeInfo mineralInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(item.m_configId);
            if (mineralInfo == null)
            {
                return;
            }

            item.m_configId = mineralInfo.ZipMineralId;
            // Once the type is Normal, calling again on the same item returns at the first check,
            // so an item is never converted twice.
            item.m_type = StoreItemType.StoreItemType_Normal;
        }

        /// <summary>
        /// The enum item type crosses as an int, and the owning guild is converted with
        /// Convert2ProGuildSimplestInfo. The version is copied as is, so the receiver sees the same
        /// value.
        /// </summary>
        public static Protocol.ProGuildTradePurchaseInfo Convert2ProGuildTradePurchaseInfo(GuildTradePurchaseInfo info)
        {
            return new Protocol.ProGuildTradePurchaseInfo
            {
                InstanceId = info.m_instanceId, 
                SolarSystemId = info.m_solarSystemId, 
                ConfigId = info.m_configId, 
                ItemType = (int)info.m_itemType, 
                Count = info.m_count, 
                Price = info.m_price, 
                GuildInfo = Convert2ProGuildSimplestInfo(info.m_guildInfo), 
                Version = info.m_version, 
            };
        }

        /// <summary>
        /// Rebuilds the purchase record from the message. The int item type is cast back to
        /// StoreItemType without a range check.
        /// </summary>
        public static GuildTradePurchaseInfo Convert2GuildTradePurchaseInfo(Protocol.ProGuildTradePurchaseInfo proInfo)
        {
            return new GuildTradePurchaseInfo
            {
                m_instanceId = proInfo.InstanceId, 
                m_solarSystemId = proInfo.SolarSystemId, 
                m_configId = proInfo.ConfigId, 
                m_itemType = (StoreItemType)proInfo.ItemType, 
                m_count = proInfo.Count,
                m_price = proInfo.Price,
                m_guildInfo = Convert2GuildSimplestInfo(proInfo.GuildInfo),
                m_version = proInfo.Version
            };
        }

        /// <summary>
        /// A transport record references two guilds, its own and the purchasing one, and each is
        /// converted separately. It also carries the purchase order's instance and solar system,
        /// and the current and total jump distances.
        /// </summary>
        public static Protocol.ProGuildTradeTransportInfo Convert2ProGuildTradeTransportInfo(GuildTradeTransportInfo info)
        {
            return new Protocol.ProGuildTradeTransportInfo
            {
                InstanceId = info.m_instanceId, 
                SolarSystemId = info.m_solarSystemId, 
                GuildInfo = Convert2ProGuildSimplestInfo(info.m_guildInfo), 
                TradePortLevel = info.m_tradePortLevel, 
                ConfigId = info.m_configId, 
                ItemType = (int)info.m_itemType, 
                Count = info.m_count, 
                Price = info.m_price, 
                PurchaseInstanceId = info.m_purchaseInstanceId, 
                PurchaseSolarSystemId = info.m_purchaseSolarSystemId, 
                PurchaseGuildInfo = Convert2ProGuildSimplestInfo(info.m_purchaseGuildInfo), 
                CurrJumpDist = info.m_currJumpDist, 
                TotalJumpDist = info.m_totalJumpDist, 
                CurrSolarSystem = info.m_currSolarSystem, 
                Version = info.m_version, 
            };
        }

        /// <summary>
        /// Field-for-field rebuild of a transport record, converting both guild infos back.
        /// </summary>
        public static GuildTradeTransportInfo Convert2GuildTradeTransportInfo(Protocol.ProGuildTradeTransportInfo proInfo)
        {
            return new GuildTradeTransportInfo
            {
                m_instanceId = proInfo.InstanceId, 
                m_solarSystemId = proInfo.SolarSystemId, 
                m_guildInfo = Convert2GuildSimplestInfo(proInfo.GuildInfo), 
                m_tradePortLevel = proInfo.TradePortLevel, 
                m_configId = proInfo.ConfigId, 
                m_itemType = (StoreItemType)proInfo.ItemType, 
                m_count = proInfo.Count,
                m_price = proInfo.Price,
                m_purchaseInstanceId = proInfo.PurchaseInstanceId, 
                m_purchaseSolarSystemId = proInfo.PurchaseSolarSystemId, 
                m_purchaseGuildInfo = Convert2GuildSimplestInfo(proInfo.PurchaseGuildInfo), 
                m_currJumpDist = proInfo.CurrJumpDist, 
                m_totalJumpDist = proInfo.TotalJumpDist, 
                m_currSolarSystem = proInfo.CurrSolarSystem,
                m_version = proInfo.Version
            };
        }

        /// <summary>
        /// The outgoing transport id is sent as TransportInstanceId, and each log entry is
        /// converted in order.
        /// </summary>
        public static Protocol.ProGuildTradePortExtraInfo Convert2ProGuildTradePortExtraInfo(GuildTradePortExtraInfo info)
        {
            var proInfo = new Protocol.ProGuildTradePortExtraInfo
            {
                SolarSystemId = info.m_solarSystemId, 
                PurchaseInstanceId = info.m_purchaseInstanceId, 
                TransportInstanceId = info.m_outGoingTransportInstanceId
            };

            foreach (var v in info.m_logList)
            {
                proInfo.LogList.Add(Convert2ProGuildTradePurchaseOrderTransportLogInfo(v));
            }

            return proInfo;
        }

        /// <summary>
        /// Rebuilds the port extra info, mapping TransportInstanceId back to the outgoing transport
        /// field and keeping the log order.
        /// </summary>
        public static GuildTradePortExtraInfo Convert2GuildTradePortExtraInfo(Protocol.ProGuildTradePortExtraInfo proInfo)
        {
            GuildTradePortExtraInfo guildTradePortExtraInfo = new GuildTradePortExtraInfo
            {
                m_solarSystemId = proInfo.SolarSystemId,
                m_purchaseInstanceId = proInfo.PurchaseInstanceId,
                m_outGoingTransportInstanceId = proInfo.TransportInstanceId
            };
            foreach (Protocol.ProGuildTradePurchaseOrderTransportLogInfo purchaseOrderTransportLog in proInfo.LogList)
            {
                guildTradePortExtraInfo.m_logList.Add(Convert2GuildTradePurchaseOrderTransportLogInfo(purchaseOrderTransportLog));
            }

            return guildTradePortExtraInfo;
        }

        /// <summary>
        /// The log time crosses as ticks; the log type and item type cross as ints.
        /// </summary>
        public static Protocol.ProGuildTradePurchaseOrderTransportLogInfo Convert2ProGuildTradePurchaseOrderTransportLogInfo(GuildTradePurchaseOrderTransportLogInfo info)
        {
            return new Protocol.ProGuildTradePurchaseOrderTransportLogInfo()
            {
                LogType = (int)info.m_logType, 
                ItemType = (int)info.m_itemType, 
                ItemConfigId = info.m_itemConfigId, 
                ItemCount = info.m_itemCount, 
                SolarSystemId = info.m_solarSystemId, 
                Time = info.m_time.Ticks, 
            };
        }

        /// <summary>
        /// The time is rebuilt from ticks with Unspecified kind, and both ints are cast back to
        /// their enums unchecked.
        /// </summary>
        public static GuildTradePurchaseOrderTransportLogInfo Convert2GuildTradePurchaseOrderTransportLogInfo(Protocol.ProGuildTradePurchaseOrderTransportLogInfo proInfo)
        {
            GuildTradePurchaseOrderTransportLogInfo tradePurchaseOrderTransportLogInfo = new GuildTradePurchaseOrderTransportLogInfo
            {
                m_logType = (GuildTradePurchaseOrderTransportLogType)proInfo.LogType,
                m_itemType = (StoreItemType)proInfo.ItemType,
                m_itemConfigId = proInfo.ItemConfigId,
                m_itemCount = proInfo.ItemCount,
                m_solarSystemId = proInfo.SolarSystemId,
                m_time = new DateTime(proInfo.Time)
            };

            return tradePurchaseOrderTransportLogInfo;
        }

        /// <summary>
        /// Content holds the format-string parameters for the log line, converted one by one in
        /// order.
        /// </summary>
        public static Protocol.ProGuildFlagShipOptLogInfo Convert2ProGuildFlagShipOptLogInfo(GuildFlagShipOptLogInfo info)
        {
            Protocol.ProGuildFlagShipOptLogInfo result = new Protocol.ProGuildFlagShipOptLogInfo
            {
                SeqId = info.m_seqId,
                LogType = (int)info.m_type,
                SolarSystemId = info.m_solarSystemId,
                CreateTime = info.m_createTime.Ticks
            };
            foreach (FormatStringParamInfo formatStrParam in info.m_contentFormatStrParamList)
            {
                result.Content.Add(Convert2ProFormatStringParamInfo(formatStrParam));
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the flagship log, converting each Content parameter back in the same order.
        /// </summary>
        public static GuildFlagShipOptLogInfo Convert2GuildFlagShipOptLogInfo(Protocol.ProGuildFlagShipOptLogInfo proInfo)
        {
            GuildFlagShipOptLogInfo result = new GuildFlagShipOptLogInfo()
            {
                m_seqId = proInfo.SeqId,
                m_type = (GuildFlagShipOptLogType)proInfo.LogType,
                m_solarSystemId = proInfo.SolarSystemId,
                m_createTime = new DateTime(proInfo.CreateTime)
            };
            foreach (Protocol.ProFormatStringParamInfo formatStrParam in proInfo.Content)
            {
                result.m_contentFormatStrParamList.Add(Convert2FormatStringParamInfo(formatStrParam));
            }

            return result;
        }
        
        /// <summary>
        /// A null input yields null rather than an empty message. The logo goes through
        /// Convert2ProAllianceLogoInfo, which also returns null for a null logo.
        /// </summary>
        public static Protocol.ProAllianceBasicInfo Convert2ProAllianceBasicInfo(AllianceBasicInfo info)
        {
            if (info == null)
            {
                return null;
            }

            var retInfo = new Protocol.ProAllianceBasicInfo
            {
                AllianceId = info.m_allianceId, 
                Announcement = info.m_announcement, 
                CreateGameUserId = info.m_createGameUserId, 
                CreateGameUserName = info.m_createGameUserName, 
                CreateGuildId = info.m_createGuildId, 
                CreateGuildCode = info.m_createGuildCode, 
                CreateGuildName = info.m_createGuildName, 
                CreateTime = info.m_createTime.Ticks, 
                LeaderGuildId = info.m_leaderGuildId, 
                LeaderGuildCode = info.m_leaderGuildCode, 
                LeaderGuildName = info.m_leaderGuildName, 
                OccupiedSolarSystemCount = info.m_occupiedSolarSystemCount, 
                Name = info.m_name, 
                LanguageType = (int)info.m_languageType, 
                TotalGameUserCount = info.m_totalGameUserCount, 
                Logo = Convert2ProAllianceLogoInfo(info.m_logoInfo), 
                TotalGuildCount = info.m_totalGuildCount, 
            };

            return retInfo;
        }

        /// <summary>
        /// Null in gives null out, matching Convert2ProAllianceBasicInfo. The creation time is
        /// rebuilt from ticks with Unspecified kind, and the language type is cast back from its
        /// int.
        /// </summary>
        public static AllianceBasicInfo Convert2AllianceBasicInfo(Protocol.ProAllianceBasicInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }

            var retInfo = new AllianceBasicInfo
            {
                m_allianceId = proInfo.AllianceId, 
                m_announcement = proInfo.Announcement, 
                m_createGameUserId = proInfo.CreateGameUserId, 
                m_createGameUserName = proInfo.CreateGameUserName, 
                m_createGuildId = proInfo.CreateGuildId, 
                m_createGuildCode = proInfo.CreateGuildCode, 
                m_createGuildName = proInfo.CreateGuildName, 
                m_createTime = new DateTime(proInfo.CreateTime), 
                m_leaderGuildId = proInfo.LeaderGuildId, 
                m_occupiedSolarSystemCount = proInfo.OccupiedSolarSystemCount, 
                m_name = proInfo.Name, 
                m_languageType = (ConfigData.GuildAllianceLanguageType)proInfo.LanguageType, 
                m_totalGameUserCount = proInfo.TotalGameUserCount, 
                m_logoInfo = Convert2AllianceLogoInfo(proInfo.Logo), 
                m_leaderGuildName = proInfo.LeaderGuildName, 
                m_leaderGuildCode = proInfo.LeaderGuildCode, 
                m_totalGuildCount = proInfo.TotalGuildCount, 
            };

            return retInfo;
        }

        /// <summary>
        /// Copies only LayerId and LayerColor, and returns null for null input.
        /// Convert2GuildBasicInfo avoids this path for a missing logo by substituting an empty one.
        /// </summary>
        public static AllianceLogoInfo Convert2AllianceLogoInfo(Protocol.ProAllianceLogoInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }

            var info = new AllianceLogoInfo()
            {
                LayerId = proInfo.LayerId, 
                LayerColor = proInfo.LayerColor
            };

            return info;
        }

        /// <summary>
        /// Unlike the alliance conversions, this has no null check on proInfo. A missing guild logo
        /// or alliance logo becomes a fresh default object instead of null. Every time field is
        /// rebuilt from ticks. Version is cast to ushort, which in an unchecked context keeps only
        /// the low 16 bits, so 65537 becomes 1.
        /// </summary>
        public static GuildBasicInfo Convert2GuildBasicInfo(Protocol.ProGuildBasicInfo proInfo)
        {
            return new GuildBasicInfo
            {
                m_guildId = proInfo.GuildId,
                m_name = proInfo.Name,
                m_codeName = proInfo.CodeName,
                m_languageType = (GuildAllianceLanguageType)proInfo.LanguageType,
                m_joinPllicy = (GuildJoinPolicy)proInfo.JoinPolicy,
                m_logoInfo = proInfo.LogoInfo == null ? new GuildLogoInfo() : Convert2GuildLogoInfo(proInfo.LogoInfo),
                m_allianceId = proInfo.AllianceId,
                m_allianceName = proInfo.AllianceName,
                m_allianceLogo = proInfo.AllianceLogo == null ? new AllianceLogoInfo() : Convert2AllianceLogoInfo(proInfo.AllianceLogo),
                m_guildLeader = proInfo.GuildLeader,
                m_baseSolarSystem = proInfo.BaseSolarSystem,
                m_baseStation = proInfo.BaseStation,
                m_manifesto = proInfo.Manifesto,
                m_announcement = proInfo.Announcement,
                m_dismissEndTime = new DateTime(proInfo.DismissEndTime),
                m_leaderTransferEndTime = new DateTime(proInfo.LeaderTransferEndTime),
                m_leaderTransferTargetUserId = proInfo.LeaderTransferTargetUserId,
                m_nextDailyRefreshTime = new DateTime(proInfo.NextDailyRefreshTime),
                m_nextWeeklyRefreshTime = new DateTime(proInfo.NextWeeklyRefreshTime),
                m_walletAnnouncement = proInfo.WalletAnnouncement,
                m_reinforcementEndHour = proInfo.ReinforcementEndHour,
                m_reinforcementEndMinuts = proInfo.ReinforcementEndMinuts,
                m_reinforcementTimeHasSetted = proInfo.ReinforcementTimeHasSetted,
                m_version = (ushort)proInfo.Version,
                m_memberCount = proInfo.MemberCount,
                m_haveOccupiedSolarSystem = proInfo.HaveOccupiedSolarSystem,
                m_npcGuild = proInfo.NpcGuild,
                m_isAutomaticCompensation = proInfo.IsAutomaticCompensation,
                m_createTime = new DateTime(proInfo.CreateTime)
            };
        }

        /// <summary>
        /// Null returns null; otherwise the two layer fields are copied into a new message.
        /// </summary>
        public static Protocol.ProAllianceLogoInfo Convert2ProAllianceLogoInfo(AllianceLogoInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }

            var info = new Protocol.ProAllianceLogoInfo()
            {
                LayerId = proInfo.LayerId,
                LayerColor = proInfo.LayerColor
            };

            return info;
        }

        /// <summary>
        /// Invite and member entries are converted and appended in order. BasicInfo comes out null
        /// when the source's basic info is null.
        /// </summary>
        public static Protocol.ProAllianceInfo Convert2ProAllianceInfo(AllianceInfo info)
        {
            if (info == null)
            {
                return null;
            }

            var retInfo = new Protocol.ProAllianceInfo
            {
                AllianceId = info.m_allianceId, 
                BasicInfo = Convert2ProAllianceBasicInfo(info.m_basicInfo)
            };
            foreach (var v in info.m_inviteList)
            {
                retInfo.InviteList.Add(Convert2ProAllianceInviteInfo(v));
            }
            foreach (var v in info.m_memberList)
            {
                retInfo.MemberList.Add(Convert2ProAllianceMemberInfo(v));
            }
            return retInfo;
        }

        /// <summary>
        /// Null returns null. The nested basic info, invites and members are rebuilt with their own
        /// converters, keeping list order.
        /// </summary>
        public static AllianceInfo Convert2AllianceInfo(Protocol.ProAllianceInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }

            var retInfo = new AllianceInfo
            {
                m_allianceId = proInfo.AllianceId, 
                m_basicInfo = Convert2AllianceBasicInfo(proInfo.BasicInfo)
            };
            foreach (var v in proInfo.InviteList)
            {
                retInfo.m_inviteList.Add(Convert2AllianceInviteInfo(v));
            }
            foreach (var v in proInfo.MemberList)
            {
                retInfo.m_memberList.Add(Convert2AllianceMemberInfo(v));
            }
            return retInfo;
        }

        /// <summary>
        /// Null returns null. The join time crosses as ticks, and the member's guild goes through
        /// Convert2ProGuildSimplestInfo.
        /// </summary>
        public static Protocol.ProAllianceMemberInfo Convert2ProAllianceMemberInfo(AllianceMemberInfo info)
        {
            if (info == null)
            {
                return null;
            }

            var retInfo = new Protocol.ProAllianceMemberInfo
            {
                AllianceId = info.m_allianceId, 
                GuildId = info.m_guildId, 
                JoinTime = info.m_joinTime.Ticks, 
                GuildEvaluateScore = info.m_guildEvaluateScore, 
                GuildInfo = Convert2ProGuildSimplestInfo(info.m_guildInfo)
            };

            return retInfo;
        }
    }
}

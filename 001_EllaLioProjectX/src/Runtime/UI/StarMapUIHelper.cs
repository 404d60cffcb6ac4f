/*
 * Supplies the star map UI with display data for solar systems, starfields and space objects:
 * sovereignty icons and owner names, localized names, object ids, material paths to preload, and
 * the colors of the map brushes. The class is static and keeps no state of its own. Static map
 * data comes from ConfigDataHelper's loaders, and live data comes from logic blocks on the current
 * player context. Both ownership lookups apply the same rule: a system with a non-zero security
 * level, or one where player sovereignty is disabled, shows its grand faction, and any other
 * system asks the player context which guild holds it. Brush colors are built by picking one value
 * per brush type and mapping it through the brush's configured color stops.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ToolUtil;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public static class StarMapUIHelper
    {
        /// <summary>
        /// Read from GameManager on every access rather than cached, so it follows whatever context
        /// is current. Because the cast uses `as`, the result is null when the context is of
        /// another type, and every method here that dereferences it would then throw.
        /// </summary>
        static ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        //设置星系主权图标
        public static void SetSolarSystemOccupyLogo(int solarSystemId, GuildLogoController logoUIController,
            Dictionary<string, Object> resDict)
        {
            // A null controller returns before any data lookup, so no occupy info is requested or
            // refreshed for that call.
            if (logoUIController == null)
            {
                return;
            }

            GDBSolarSystemSimpleInfo solarSystemInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            // An unknown solar system id leaves the controller untouched.
            if (solarSystemInfo != null)
            {
                // This condition matches GetSolarSystemOccupyOwnerName. Only a system whose
                // security level is exactly 0.0f and which allows player sovereignty goes on to a
                // guild lookup; every other system shows its grand faction icon.
                if (solarSystemInfo.EditorChannelInfo.SecurityLevel != 0.0f
                    || !CommonLogicUtil.CheckSolarSystemEnablePlayerSovereignty(solarSystemId))
                {
                    // Because solarSystemInfo is the simple info type, this resolves to the
                    // GDBSolarSystemSimpleInfo overload, which maps EditorChannelInfo.Culture to a
                    // force icon path.
                    string logoIconFullResPath =
                        StarMapUIHelper.GetSolarSystemGrandFactionIconResPath(solarSystemInfo);
                    logoUIController.SetFullPathLog(logoIconFullResPath, resDict);
                }
                else
                {
                    bool isNeedToReqNet;
                    // Returns the occupying guild id and reports through isNeedToReqNet which
                    // source must resolve it. The branches below read that id either from NPC
                    // guild config or from the star map guild occupy block.
                    uint guildId = PlayerCtx.GetSolarSystemOccpuyGuildAndTryRefleshStarMapOccupyInfo(solarSystemId, out isNeedToReqNet);

                    // With the flag set, the id is treated as an NPC guild and its logo is a
                    // sprite built from the configured asset path under the fixed UI folder. If
                    // the id has no NPC guild entry, the logo is left as it was.
                    if (isNeedToReqNet)
                    {
                        ConfigDataNpcGuildInfo npcGuildInfo =
                            PlayerCtx.GetLBGuild().GetNpcGuildInfo(guildId);
                        if (npcGuildInfo != null)
                        {
                            var logoIconFullResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/",
                                npcGuildInfo.LogoIconAssetPath);
                            logoUIController.SetFullPathLog(logoIconFullResPath, resDict);
                        }
                    }
                    else
                    {
                        // Without the flag, the guild's logo info is read from the star map occupy
                        // block. If that block has no entry for the id, the controller is left
                        // unchanged.
                        StarMapGuildSimpleInfo starMapGuildSimpleInfo = PlayerCtx.GetLBStarMapGuildOccupy().GetStarMapGuildSimpleInfo(guildId);
                        if (starMapGuildSimpleInfo != null)
                        {
                            logoUIController.SetLogo(starMapGuildSimpleInfo.m_logoInfo, resDict, false);
                        }
                    }
                }
            }
        }

        //获取星系主权拥有者的名字
        public static string GetSolarSystemOccupyOwnerName(int solarSystemId)
        {
            GDBSolarSystemSimpleInfo solarSystemInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (solarSystemInfo != null)
            {
                if (solarSystemInfo.EditorChannelInfo.SecurityLevel != 0.0f
                    || !CommonLogicUtil.CheckSolarSystemEnablePlayerSovereignty(solarSystemId))
                {
                    return CommonUIUtil.GetFactionNameStrByForceType(
                        (GrandFaction) solarSystemInfo.EditorChannelInfo.Culture, true);
                }
                else
                {
                    bool isNeedToReqNet;
                    uint guildId = PlayerCtx.GetSolarSystemOccpuyGuildAndTryRefleshStarMapOccupyInfo(solarSystemId, out isNeedToReqNet);

                    if (isNeedToReqNet)
                    {
                        ConfigDataNpcGuildInfo npcGuildInfo =
                            PlayerCtx.GetLBGuild().GetNpcGuildInfo(guildId);
                        if (npcGuildInfo != null)
                        {
                            // NPC guilds and player guilds both format their display name from a
                            // name plus a code name.
                            return CharacterUIHelper.GetPlayerFullName(npcGuildInfo.Name, npcGuildInfo.CodeName);
                        }
                    }
                    else
                    {
                        StarMapGuildSimpleInfo starMapGuildSimpleInfo = PlayerCtx.GetLBStarMapGuildOccupy().GetStarMapGuildSimpleInfo(guildId);
                        if (starMapGuildSimpleInfo != null)
                        {
                            return CharacterUIHelper.GetPlayerFullName(starMapGuildSimpleInfo.m_name, starMapGuildSimpleInfo.m_codeName);
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves the system's owning starfield and then requests occupy info for the whole
        /// starfield. When the system id is unknown, only an error is logged and onEnd is never
        /// called, so callers must not rely on the callback to clear waiting state.
        /// </summary>
        public static void GetStarFieldGuildOccupyInfoBySSystemId(int solarSystemId, Action<int> onEnd)
        {
            var solarSystemInfo =
                ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);

            if (solarSystemInfo != null)
            {
                GetStarFieldGuildOccupInfoByStarFieldId(solarSystemInfo.OwnerStarfieldId, onEnd);
            }
            else
            {
                Debug.LogError($"CommonUIUtil::GetStarFieldGuildOccupyInfo4SolarSystem GetSolarSystemInfo Null, SolarSystemId = {solarSystemId}");
            }
        }

        /// <summary>
        /// Each call starts a new network task, and repeated calls are not merged. The handler is
        /// attached before Start so it is in place whenever the task stops. It passes the task's
        /// Result to onEnd. With a null onEnd the request still runs, and its result goes nowhere.
        /// </summary>
        public static void GetStarFieldGuildOccupInfoByStarFieldId(int starFieldId, Action<int> onEnd)
        {
            var task = new StarMapGuildOccupyInfoReqNetTask(starFieldId, true);
            task.EventOnStop += task1 =>
            {
                var reqGuildNetTask = task1 as StarMapGuildOccupyInfoReqNetTask;
                if (onEnd != null && reqGuildNetTask != null)
                {
                    onEnd.Invoke(reqGuildNetTask.Result);
                }
            };
            task.Start();
        }

        //根据数据信息获取星系地图中实体的名称
        public static string GetSpaceObjectNameByGDBInfo(SpaceObjectType type, object obj,
            GDBSolarSystemInfo solarSystemInfo = null)
        {
            string tagetName = string.Empty;
            if (type == SpaceObjectType.SpaceObjectType_Planet)
            {
                GDBPlanetInfo planetInfo = obj as GDBPlanetInfo;
                if (planetInfo != null)
                {
                    tagetName = CommonLogicUtil.GetPlanetName(solarSystemInfo, planetInfo.Id);
                }
                else
                {
                    // A non-planet object passed with the planet type returns empty at once, while
                    // the station and building branches fall through to the empty default instead.
                    return string.Empty;
                }
            }
            else if (type == SpaceObjectType.SpaceObjectType_SpaceStation)
            {
                GDBSpaceStationInfo stationInfo = obj as GDBSpaceStationInfo;
                if (solarSystemInfo != null)
                {
                    if (stationInfo != null)
                    {
                        tagetName = CommonLogicUtil.GetSpaceStationName(solarSystemInfo, stationInfo.Id);
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else if (type == SpaceObjectType.SpaceObjectType_StarGate)
            {
                GDBStargateInfo stargateInfo = obj as GDBStargateInfo;
                if (stargateInfo != null)
                {
                    // Returns directly from here, so a stargate of a null or wrong object type
                    // ends with the empty default.
                    return CommonLogicUtil.GetStargateName(stargateInfo.DestSolarSystemId);
                }
            }
            else if (type == SpaceObjectType.SpaceObjectType_PlanetLikeBuilding)
            {
                GDBPlanetLikeBuildingInfo building = obj as GDBPlanetLikeBuildingInfo;
                // Buildings flagged for localization read the GDB string table by key; all other
                // buildings use their raw Name. The StringTableManager cast is needed because the
                // GDB-table lookup is called on the ConfigData manager type.
                if (building != null && building.IsNeedLocalization)
                {
                    tagetName = ((EllaLio.ConfigData.StringTableManager)GameManager.Instance.StringTableManager).GetStringInGDBStringTable(building.LocalizationKey);
                }
                else if (building != null)
                {
                    tagetName = building.Name;
                }
            }
            else
            {
                // Ships and any other types are not named here: they log an error and get an empty
                // string.
                Debug.LogError("GetSpaceObjectNameByType Target Type is Fail : " + type);
            }

            return tagetName;
        }

        /// <summary>
        /// The full-info overload delegates to CommonLogicUtil, while the simple-info overload
        /// below resolves the localization flag itself.
        /// </summary>
        public static string GetSolarSystemName(GDBSolarSystemInfo solarSystemInfo)
        {
            return CommonLogicUtil.GetSolarSystemName(solarSystemInfo);
        }

        public static string GetSolarSystemName(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            // solarSystemInfo is dereferenced without a null check, as are the info arguments of
            // the stargroup and starfield name helpers below.
            if (solarSystemInfo.IsNeedLocalization)
            {
                return ((EllaLio.ConfigData.StringTableManager)GameManager.Instance.StringTableManager).GetStringInGDBStringTable(solarSystemInfo.LocalizationKey);
            }
            else
            {
                return solarSystemInfo.Name;
            }
        }

        public static string GetStargroupName(GDBStargroupInfo info)
        {
            if (info.IsNeedLocalization)
            {
                return ((EllaLio.ConfigData.StringTableManager)GameManager.Instance.StringTableManager).GetStringInGDBStringTable(info.LocalizationKey);
            }
            else
            {
                return info.Name;
            }
        }

        public static string GetStarfieldName(GDBStarfieldsInfo info)
        {
            if (info.IsNeedLocalization)
            {
                return ((EllaLio.ConfigData.StringTableManager)GameManager.Instance.StringTableManager).GetStringInGDBStringTable(info.LocalizationKey);
            }
            else
            {
                return info.Name;
            }
        }

        public static string GetStarfieldName(GDBStarfieldsSimpleInfo info)
        {
            if (info.IsNeedLocalization)
            {
                return ((EllaLio.ConfigData.StringTableManager)GameManager.Instance.StringTableManager).GetStringInGDBStringTable(info.LocalizationKey);
            }
            else
            {
                return info.Name;
            }
        }

        public static string GetSpaceStationDes(GDBSpaceStationInfo info)
        {
            // A station's own localized description is used only when the flag is set and the key
            // is non-empty. Otherwise the description comes from the station resource config found
            // by ResId, read from the default string table rather than the GDB table.
            if (info.IsDescNeedLocalization && !string.IsNullOrEmpty(info.DescLocalizationKey))
            {
                return ConfigDataHelper.StringTableProvider.GetStringInGDBStringTable(info.DescLocalizationKey);
            }
            else
            {
                var spaceInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceStationResInfo(info.ResId);
                return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(spaceInfo.DescStrKey);
            }
        }

        /// <summary>
        /// The looked-up info is passed to CommonLogicUtil as is, so an unknown id reaches it as
        /// null.
        /// </summary>
        public static string GetStargateDestSolarSystemName(int destSolarSystemId)
        {
            GDBSolarSystemSimpleInfo destSolarSystemInfo =
                ConfigDataHelper.GDBDataLoader
                    .GetGDBSolarSystemSimpleInfo(destSolarSystemId);

            return CommonLogicUtil.GetSolarSystemName(destSolarSystemInfo);
        }

        /// <summary>
        /// Returns 0 when obj does not match the expected type. Planets expect a runtime
        /// ClientPlanet, unlike GetSpaceObjectNameByGDBInfo, which expects GDBPlanetInfo. Stations
        /// and stargates return their GDB Id cast to uint. Player and NPC ships both go through
        /// ILBSpaceTarget.
        /// </summary>
        public static uint GetSpaceObjectIDByType(SpaceObjectType type, object obj)
        {
            uint objectId = 0;
            switch (type)
            {
                case SpaceObjectType.SpaceObjectType_Planet:
                    ClientPlanet planetInfo = obj as ClientPlanet;
                    if (planetInfo != null)
                    {
                        objectId = planetInfo.ObjId;
                    }

                    break;
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                    GDBSpaceStationInfo stationInfo = obj as GDBSpaceStationInfo;
                    if (stationInfo != null)
                    {
                        objectId = (uint) stationInfo.Id;
                    }

                    break;
                case SpaceObjectType.SpaceObjectType_StarGate:
                    GDBStargateInfo stargateInfo = obj as GDBStargateInfo;
                    if (stargateInfo != null)
                    {
                        objectId = (uint) stargateInfo.Id;
                    }

                    break;
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                    ILBSpaceTarget target = obj as ILBSpaceTarget;
                    if (target != null)
                    {
                        objectId = target.GetObjectId();
                    }

                    break;
                // Planet-like buildings and any other types reach this branch, logging an error
                // and returning 0.
                default:
                    Debug.LogError("GetSpaceObjectIDByType Target Type is Fail : " + type);
                    break;
            }

            return objectId;
        }

        /// <summary>
        /// Appends the starfield map materials to a caller-owned preload list, skipping paths
        /// already present. Four of the six variables hold the same point material path, so a list
        /// that starts empty gains three entries: the line, point and navigation line materials.
        /// </summary>
        public static void GetStarfieldStarMapIconResPath(List<string> resPathList)
        {
            var starFieldLineResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldLineMat.mat";
            var starFieldPointResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat";
            var starFieldNavigationLineResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldNavigationLineMat.mat";
            var starFieldCurrentPointResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat";
            var starFieldDestinationPointResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat";
            var routePointResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/StarfieldPointMat.mat";
            
            if (!resPathList.Contains(starFieldLineResPath))
            {
                resPathList.Add(starFieldLineResPath);
            }

            if (!resPathList.Contains(starFieldPointResPath))
            {
                resPathList.Add(starFieldPointResPath);
            }
            
            if (!resPathList.Contains(starFieldNavigationLineResPath))
            {
                resPathList.Add(starFieldNavigationLineResPath);
            }
            
            if (!resPathList.Contains(starFieldCurrentPointResPath))
            {
                resPathList.Add(starFieldCurrentPointResPath);
            }

            if (!resPathList.Contains(starFieldDestinationPointResPath))
            {
                resPathList.Add(starFieldDestinationPointResPath);
            }
            
            if (!resPathList.Contains(routePointResPath))
            {
                resPathList.Add(routePointResPath);
            }
        }

        /// <summary>
        /// Unlike the starfield version, this appends without a Contains check, so each call adds
        /// the line material path again.
        /// </summary>
        public static void GetSolarSystemStarMapIconResPath(List<string> resPathList)
        {
            var solarSystemLineResPath = "Assets/GameProject/RuntimeAssets/UI/Material_ABS/SolarSystemLineMat.mat";
            resPathList.Add(solarSystemLineResPath);
        }

        /// <summary>
        /// Passes false as the second flag to GetFactionNameStrByForceType, while
        /// GetSolarSystemOccupyOwnerName passes true for the same Culture.
        /// </summary>
        public static string GetSolarSystemGrandFactionName(GDBSolarSystemInfo solarSystemInfo)
        {
            return CommonUIUtil.GetFactionNameStrByForceType(
                (GrandFaction) solarSystemInfo.EditorChannelInfo.Culture, false);
        }

        public static string GetSolarSystemGrandFactionIconResPath(GDBSolarSystemInfo solarSystemInfo)
        {
            return CommonUIUtil.GetForceIconResPathByForceType(
                (GrandFaction) solarSystemInfo.EditorChannelInfo.Culture);
        }

        public static string GetSolarSystemGrandFactionIconResPath(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            return CommonUIUtil.GetForceIconResPathByForceType(
                (GrandFaction)solarSystemInfo.EditorChannelInfo.Culture);
        }

        /// <summary>
        /// Turns one system's data into a map color for the given brush. The brush config is looked
        /// up by the enum's integer value, but the None, PlayerSovereign and default cases never
        /// read it. Most other cases pick a numeric value and interpolate it through the brush's
        /// color stops. The remaining cases take a fixed color from ExtraBrushColor and fall back
        /// to a fixed grey when that string fails to parse.
        /// </summary>
        public static Color GetColorBySolarSystemBrushInfo(GEBrushType brushType
            , GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            int index = (int) brushType;
            ConfigDataGEBrushInfo brushConfInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataGEBrushInfo(index);

            switch (brushType)
            {
                case GEBrushType.GEBrushType_None:
                    // The None brush uses the owning starfield's configured color. The
                    // three-argument Color constructor gives alpha 1.
                    var starFieldInfo = ConfigDataHelper.GDBDataLoader
                        .GetGDBStarfieldsInfo(solarSystemInfo.OwnerStarfieldId);
                    return new Color(starFieldInfo.Color.X, starFieldInfo.Color.Y, starFieldInfo.Color.Z);

                case GEBrushType.GEBrushType_MiningVitality:
                    return GetColorByBrushColorElementInfoList(brushConfInfo,
                        solarSystemInfo.EditorChannelInfo.MineralSignalWeight);

                case GEBrushType.GEBrushType_SecurityLevel:
                    return GetColorByBrushColorElementInfoList(brushConfInfo,
                        solarSystemInfo.EditorChannelInfo.SecurityLevel);

                case GEBrushType.GEBrushType_ExplodedShipCount:
                    // This brush does not read any per-system value and always shows the first
                    // extra color.
                    if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[0], out Color color))
                    {
                        return color;
                    }
                    else
                    {
                        return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                    }

                case GEBrushType.GEBrushType_PlayerSovereign:
                    return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

                case GEBrushType.GEBrushType_Sovereign:
                    // The sovereignty brushes hand off to GuildViewHelper, differing only in
                    // whether guild or alliance ownership is mapped.
                    return GuildViewHelper.GetColorBySolarSystemId(solarSystemInfo.Id, GuildViewHelper.MapType.Guild);

                case GEBrushType.GEBrushType_AllianceSovereign:
                    return GuildViewHelper.GetColorBySolarSystemId(solarSystemInfo.Id, GuildViewHelper.MapType.Alliance);

                case GEBrushType.GEBrushType_WormHoleDistribution:
                    LogicBlockCompWormholeClient lbWormholeClient = PlayerCtx.GetLBWormhole();
                    ConfigDataWormholeStarGroupInfo configDataWormholeStarGroupInfo;
                    // A system found in a wormhole star group is colored by that group's PLevel
                    // through the color stops. A system outside any group gets the first extra
                    // color.
                    if (lbWormholeClient.TryGetWormholeStargroupInfo(solarSystemInfo.OwnerStarfieldId,
                        solarSystemInfo.Id,
                        out configDataWormholeStarGroupInfo))
                    {
                        return GetColorByBrushColorElementInfoList(brushConfInfo, configDataWormholeStarGroupInfo.PLevel);
                    }
                    else
                    {
                        if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[0], out Color wormholeGroupColor))
                        {
                            return wormholeGroupColor;
                        }
                        else
                        {
                            return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                        }
                    }

                case GEBrushType.GEBrushType_RareWormHoleDistribution:
                    LogicBlockCompWormholeClient lbRareWormholeClient = PlayerCtx.GetLBWormhole();
                    ConfigDataWormholeStarGroupInfo configDataRareWormholeStarGroupInfo;
                    if (lbRareWormholeClient.TryGetRareWormholeStargroupInfo(solarSystemInfo.OwnerStarfieldId, solarSystemInfo.Id,
                        out configDataRareWormholeStarGroupInfo))
                    {
                        return GetColorByBrushColorElementInfoList(brushConfInfo, configDataRareWormholeStarGroupInfo.PLevel);
                    }
                    else
                    {
                        if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[0], out Color rareWormholeColor))
                        {
                            return rareWormholeColor;
                        }
                        else
                        {
                            return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                        }
                    }

                case GEBrushType.GEBrushType_InfectProgress:
                    LogicBlockCompInfectClient lbInfectClient = PlayerCtx.GetLBInfect();
                    LogicBlockCompInfectClient.SolarSystemInfectInfo solarSystemInfectInfo;
                    // Infect coloring has three outcomes. While the final battle is closed, the
                    // infect progress is interpolated through the stops. Once it opens, the second
                    // extra color is used. A system with no infect info gets the first extra
                    // color.
                    if (lbInfectClient.TryGetInfectInfo(solarSystemInfo.OwnerStarfieldId, solarSystemInfo.Id,
                        out solarSystemInfectInfo))
                    {
                        if (!solarSystemInfectInfo.m_isFinalBattleOpen)
                        {
                            return GetColorByBrushColorElementInfoList(brushConfInfo, solarSystemInfectInfo.m_infectProgress);
                        }
                        else
                        {
                            if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[1], out Color infectColor))
                            {
                                return infectColor;
                            }
                            else
                            {
                                return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                            }
                        }
                    }
                    else
                    {
                        if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[0], out Color infectNotOpenColor))
                        {
                            return infectNotOpenColor;
                        }
                        else
                        {
                            return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                        }
                    }

                case GEBrushType.GEBrushType_QuestPoolCount:
                    // The value here is the share of the quest pool already used, from 0 to 1; see
                    // GetSolarSystemQuestPoolInfoValue.
                    return GetColorByBrushColorElementInfoList(brushConfInfo,
                        GetSolarSystemQuestPoolInfoValue(solarSystemInfo));

                case GEBrushType.GEBrushType_MineralTypeDistribution:
                    // Starting at Int32.MinValue makes an empty mineral list detectable. For a
                    // list {3, 7, 5} the brush value is 7, the highest id, while an empty list
                    // keeps MinValue and takes the extra-color branch.
                    int mineralType = Int32.MinValue;
                    foreach (var t in solarSystemInfo.EditorChannelInfo.MineralIdList)
                    {
                        mineralType = Math.Max(mineralType, t);
                    }
                    if (mineralType > Int32.MinValue)
                    {
                        return GetColorByBrushColorElementInfoList(brushConfInfo, mineralType);
                    }
                    else
                    {
                        if (ColorUtility.TryParseHtmlString(brushConfInfo.ExtraBrushColor[0], out Color mineralColor))
                        {
                            return mineralColor;
                        }
                        else
                        {
                            return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
                        }
                    }
                
                // 信号评级
                case GEBrushType.GEBrushType_SignalLevel:
                    // The float signal difficulty is converted to an integer with a parameter of
                    // 20 before it is mapped through the color stops.
                    int signalLevel = Utility.Math.NormalizeFloat2IntSpace(solarSystemInfo.EditorChannelInfo.SignalDifficult, 20);
                    return GetColorByBrushColorElementInfoList(brushConfInfo,                        
                        signalLevel);

                // 战斗状态
                case GEBrushType.GEBrushType_GuildBattleState:
                    LogicBlockGuildClient lbGuildClient = PlayerCtx.GetLBGuild();
                    // The battle status enum's integer value is used directly as the brush value,
                    // so the configured stop values must line up with the enum values.
                    return GetColorByBrushColorElementInfoList(
                        brushConfInfo, (int)lbGuildClient.GetSolarSystemGuildBattleStatus(solarSystemInfo.OwnerStarfieldId, solarSystemInfo.Id));
                default:
                    return new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
            }
        }

        /// <summary>
        /// Treats the list as color stops in list order and linearly interpolates within the first
        /// segment whose inclusive range holds brushValue. A value sitting exactly on a shared stop
        /// therefore takes the earlier segment. Example: stops 0 "#000000" and 10 "#FFFFFF" with
        /// value 2.5 give t = 0.25 and an RGB of 0.25 each. A value outside every segment, or a
        /// list with fewer than two stops, returns white.
        /// </summary>
        private static Color GetColorByBrushColorElementInfoList(ConfigDataGEBrushInfo brushConfInfo, float brushValue)
        {
            for (int i = 0; i < brushConfInfo.BrushColorElementList.Count - 1; ++i)
            {
                float currBrushValue = brushConfInfo.BrushColorElementList[i].BrushValue;
                float nextBrushValue = brushConfInfo.BrushColorElementList[i + 1].BrushValue;

                // Skipping stops with equal values avoids dividing by zero in the interpolation
                // factor below.
                if (Math.Abs(currBrushValue - nextBrushValue) < float.Epsilon)
                {
                    continue;
                }

                // The check assumes the current stop is not above the next one; a segment listed
                // in descending order never matches.
                if (brushValue >= currBrushValue && brushValue <= nextBrushValue)
                {
                    string currColor = brushConfInfo.BrushColorElementList[i].BrushColorStr;
                    string nextColor = brushConfInfo.BrushColorElementList[i + 1].BrushColorStr;

                    ColorUtility.TryParseHtmlString(currColor, out var color0);
                    ColorUtility.TryParseHtmlString(nextColor, out var color1);
                    return Color.Lerp(color0, color1,
                        (brushValue - currBrushValue) / (nextBrushValue - currBrushValue));
                }
            }

            return Color.white;
        }

        /// <summary>
        /// Returns null, not an empty string, when the mineral type has no config entry, so callers
        /// must check for null.
        /// </summary>
        public static string GetMineralTypeName(int mineralType)
        {
            ConfigDataMineralTypeInfo info =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralType);
            if (info == null)
            {
                return null;
            }

            string name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(info.NameStrKey);
            return name;
        }

        /// <summary>
        /// Returns the used share of the quest pool, 1 minus the current count divided by the
        /// initial count. Example: 30 of an initial 120 gives 1 - 0.25 = 0.75. A missing entry or a
        /// negative current count yields 0, the same as an untouched pool.
        /// </summary>
        public static float GetSolarSystemQuestPoolInfoValue(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            LogicBlockSolarSystemPoolCountInfoClient lbSolarSystemPoolCountInfo = PlayerCtx.GetLBSolarSystemPoolInfo();
            int currQuestPoolCount;
            if (lbSolarSystemPoolCountInfo.TryGetSolarSystemPoolCountInfo(
                solarSystemInfo.OwnerStarfieldId, solarSystemInfo.Id, out currQuestPoolCount) && currQuestPoolCount >= 0)
            {
                return 1.0f - currQuestPoolCount /
                    (float)lbSolarSystemPoolCountInfo.GetSolarSystemPoolCountInitInfo(solarSystemInfo.Id).QuestPoolCountInitValue;
            }
            else 
            {
                return 0.0f;
            }
        }
        
        /// <summary>
        /// Only the four listed statuses have display strings; any other value returns an empty
        /// string.
        /// </summary>
        public static string GetSolarSystemGuildBattleStatusName(SolarSystemGuildBattleStatus status)
        {
            switch (status) 
            {
                case SolarSystemGuildBattleStatus.DisablePlayerSovereignty:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemGuildBattleStatus_DisablePlayerSovereignty);
                case SolarSystemGuildBattleStatus.EnablePlayerSovereignty:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemGuildBattleStatus_EnablePlayerSovereignty);
                case SolarSystemGuildBattleStatus.InBattleStatus:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemGuildBattleStatus_InBattleStatus);
                case SolarSystemGuildBattleStatus.WaitForBattle:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemGuildBattleStatus_WaitForBattle);
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Example with entries {Start 0, End 10} and {Start 10, End -1}. Threat 5 matches the
        /// first entry. Threat 10 fails the first entry's exclusive End and matches the second.
        /// Threat 0 matches neither and returns null.
        /// </summary>
        public static ConfigDataGuildSentryTargetTrackingLevelInfo GetGuildSentryTargetTrackingLevelInfo(float threatValue)
        {
            Dictionary<int, ConfigDataGuildSentryTargetTrackingLevelInfo> trackingLevelDict =
                ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildSentryTargetTrackingLevelInfo();
            
            foreach (KeyValuePair<int, ConfigDataGuildSentryTargetTrackingLevelInfo> pair in trackingLevelDict)
            {
                // An entry with End == -1 matches any threat value from its Start upward. Dictionary
                // order decides which entry wins, so an open-ended entry reached first shadows the
                // later ones. For other entries both bounds are exclusive, so a value exactly on
                // Start or End only matches an open-ended entry whose Start it reaches. Null is
                // returned when nothing matches.
                if (pair.Value.End == -1 && pair.Value.Start <= threatValue
                    || pair.Value.Start < threatValue && pair.Value.End > threatValue)
                {
                    return pair.Value;
                }
            }

            return null;
        }
    }
}

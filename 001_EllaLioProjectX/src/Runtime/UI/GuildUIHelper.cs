/*
 * Gathers the client-side helpers that guild screens use to turn guild, building, logo and fleet
 * data into display strings, sprite resource paths, colors, progress values and sorted lists. Most
 * methods are stateless lookups over ConfigDataLoader tables and CommonLogicUtil, and they often
 * feed one another; for example, the logo collectors fall back through GetLogoResPathById to
 * GetDefaultLogoResPathById. Methods that need live state read it through the PlayerCtx property,
 * mainly the guild logic block and the current server time. The network helpers build a request
 * task, attach an EventOnStop handler that turns the outcome into a bool for the caller's
 * callback, and only then call Start. Resource paths are a file path followed by '@' and a sprite
 * name, collected into caller-owned lists for loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Static and holds no per-call state, so any UI can call these helpers directly; live player
    /// data is read fresh through PlayerCtx on every call.
    /// </summary>
    public static class GuildUIHelper
    {
        private static Dictionary<GuildBuildingType, string> m_guildBuildingTypeResPathDic;

        /// <summary>
        /// Shared sprite folder for NPC guild logos, contribution rank icons and the default logo;
        /// the path builders below concatenate file names onto it or pass it to
        /// GetIconSpriteResFullPath.
        /// </summary>
        public const string GuildNpcGuildIconEditorResPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/";

        /// <summary>
        /// Casts the game manager's player context with 'as', so this is null when the context is
        /// not a ProjectXPlayerContext, and every helper that dereferences it would then throw.
        /// </summary>
        static ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Adds the background and painting sprite paths for a guild logo to resList, skipping an
        /// empty path and any path already in the list so repeated calls don't queue duplicate
        /// loads. A null logo adds nothing. Unlike GetLogoResByLogoInfo, it reads only the guild
        /// icon tables, adds no default logo and has no fallback when an id has no config entry.
        /// </summary>
        public static void CollectLogoResForLoad(GuildLogoInfo logoInfo, List<string> resList)
        {
            if (logoInfo == null)
            {
                return;
            }

            var bgConf = ConfigDataLoader.GetConfigDataGuildIconBGList(logoInfo.GetBgId());
            if (bgConf != null)
            {
                var full = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                    bgConf.AssetPath);

                if (!string.IsNullOrEmpty(full)
                    && !resList.Contains(full))
                {
                    resList.Add(full);
                }
            }

            var paintConf = ConfigDataLoader.GetConfigDataGuildIconPaintingList(logoInfo.GetPaintingId());
            if (paintConf != null)
            {
                var full = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                    paintConf.AssetPath);

                if (!string.IsNullOrEmpty(full)
                    && !resList.Contains(full))
                {
                    resList.Add(full);
                }
            }
        }

        /// <summary>
        /// Prefers the stored fleet name; a null or empty name falls back to the numbered default,
        /// so a fleet with no name and seqId 3 gets the localized default text followed directly by
        /// "3".
        /// </summary>
        public static string GetGuildFleetName(string orgFleetName, int fleetSeqId)
        {
            if (!string.IsNullOrEmpty(orgFleetName))
            {
                return orgFleetName;
            }

            return GetGuildFleetDefaultName(fleetSeqId);
        }

        /// <summary>
        /// Concatenates the localized default fleet name and the sequence number with no separator
        /// between them.
        /// </summary>
        public static string GetGuildFleetDefaultName(int fleetSeqId)
        {
            return string.Format("{0}{1}", 
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetDefaultName), fleetSeqId);
        }

        /// <summary>
        /// Appends all seven job icon paths, the same strings GetGuildJobResPathByJob returns,
        /// without checking for entries the list already holds, so calling it twice queues each
        /// path twice.
        /// </summary>
        public static void GetGuildJobResPath(List<string> resPaths)
        {
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Leader.png@Icon_UI_Leader");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_DiplomatOfficer.png@Icon_UI_DiplomatOfficer");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FleetOfficer.png@Icon_UI_FleetOfficer");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_HROfficer.png@Icon_UI_HROfficer");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Manager.png@Icon_UI_Manager");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_SupportOfficer.png@Icon_UI_SupportOfficer");
            resPaths.Add("Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FlagShipDriver.png@Icon_UI_FlagShipDriver");
        }

        /// <summary>
        /// Maps a guild job to its icon sprite path. Default, None, Max and any job not listed
        /// return an empty string, so callers must test for empty before loading.
        /// </summary>
        public static string GetGuildJobResPathByJob(GuildJobType job)
        {
            var resPath = string.Empty;
            switch(job)
            {
                case GuildJobType.GuildJobType_Default:
                case GuildJobType.GuildJobType_None:
                    break;
                case GuildJobType.GuildJobType_Leader:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Leader.png@Icon_UI_Leader";
                    break;
                case GuildJobType.GuildJobType_FleetOfficer:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FleetOfficer.png@Icon_UI_FleetOfficer";
                    break;
                case GuildJobType.GuildJobType_HROfficer:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_HROfficer.png@Icon_UI_HROfficer";
                    break;
                case GuildJobType.GuildJobType_Manager:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Manager.png@Icon_UI_Manager";
                    break;
                case GuildJobType.GuildJobType_SupportOfficer:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_SupportOfficer.png@Icon_UI_SupportOfficer";
                    break;
                case GuildJobType.GuildJobType_DiplomatOfficer:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_DiplomatOfficer.png@Icon_UI_DiplomatOfficer";
                    break;
                case GuildJobType.GuildJobType_FlagShipDriver:
                    resPath = "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_FlagShipDriver.png@Icon_UI_FlagShipDriver";
                    break;
                case GuildJobType.GuildJobType_Max:
                    break;

            }

            return resPath;
        }

        #region Guild Contribute
        /// <summary>
        /// Rank is zero-based: rank 0 gives Army_Icon_Contribution_1, rank 1 gives _2 and rank 2
        /// gives _3; any other rank, negative ones included, gives an empty string.
        /// </summary>
        public static string GetGuildContributionByRank(int rank)
        {
            switch (rank)
            {
                case 0:
                    return GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_1.png@Army_Icon_Contribution_1";
                case 1:
                    return GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_2.png@Army_Icon_Contribution_2";
                case 2:
                    return GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_3.png@Army_Icon_Contribution_3";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Appends the three rank icons in the same order GetGuildContributionByRank indexes them,
        /// so a UI can preload every icon it might show.
        /// </summary>
        public static void GetAllGuildContributeRanResPath(List<string> resPath)
        {
            resPath.Add(GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_1.png@Army_Icon_Contribution_1");
            resPath.Add(GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_2.png@Army_Icon_Contribution_2");
            resPath.Add(GuildNpcGuildIconEditorResPath + "Army_Icon_Contribution_3.png@Army_Icon_Contribution_3");
        }

        #endregion

        #region GuildSolarSystemInfo
        public static int GetGuildSolarSystemFlourishTotalRequest(int solarSystemId)
        {
            return CommonLogicUtil.GetFlourishMaxValue(solarSystemId);
        }

        /// <summary>
        /// Clamps the level computed from the flourish value to maxValue; for example, a computed
        /// level of 7 with maxValue 5 returns 5, while a computed level of 3 is returned unchanged.
        /// </summary>
        public static int GetGuildSolarSystemFlourishLevel(int flourishValue, int maxValue, int solarSystemId)
        {
            int level = CommonLogicUtil.GetFlourishLevelByValue(
                flourishValue, solarSystemId);
            if (level > maxValue)
            {
                level = maxValue;
            }

            return level;
        }

        /// <summary>
        /// Converts a level plus the fraction reached within that level into overall progress from
        /// 0 to 1. For level 2, maxLevel 5 and currLevelProcess 0.5 the result is 0.2 × 2.5 = 0.5.
        /// Any level at or above maxLevel returns exactly 1, which also keeps a maxLevel of 0 from
        /// reaching the division when level is not negative.
        /// </summary>
        public static float GetGuildSolarSystemFlourishProcess(int level, int maxLevel, float currLevelProcess)
        {
            if (level >= maxLevel)
            {
                return 1.0f;
            }
            var scale = 1.0f / maxLevel;
            return scale * (level + currLevelProcess);
        }

        /// <summary>
        /// Returns the localized building name, or an empty string when the building type has no
        /// config entry.
        /// </summary>
        public static string GetGuildBuildingName(GuildBuildingType buildingType)
        {
            var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            return buildingInfo != null ? 
                StringTableProvider.GetStringInDefaultStringTable(buildingInfo.NameStrKey) : string.Empty;
        }

        /// <summary>
        /// Builds the text for a war's target: a building battle shows that building's name, a
        /// sovereign battle shows the localized sovereign system text, and any other battle type
        /// gives an empty string.
        /// </summary>
        public static string GetWarDestStr(GuildBattleType battleType, GuildBuildingType buildType)
        {
            switch(battleType)
            {
                case GuildBattleType.BuildingBattle:
                    return GetGuildBuildingName(buildType);
                case GuildBattleType.SovereignBattle:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignSolarSystem);
            }

            return string.Empty;
        }

        /// <summary>
        /// The localized level text is used as a format string that takes the level as {0}; two
        /// spaces separate the building name from that level text.
        /// </summary>
        public static string GetGuildBuildingNameWithLevel(GuildBuildingInfo buildingInfo)
        {
            var levelDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level);
            return string.Format("{0}  {1}",
                GetGuildBuildingName(buildingInfo.m_buildingType),
                string.Format(levelDesc, buildingInfo.m_level));
        }

        /// <summary>
        /// The maximum level is the number of entries in the building's level detail list, so a
        /// config with three level rows gives a maximum of 3.
        /// </summary>
        public static int GetGuildBuildingMaxLevel(GuildBuildingType buildingType)
        {
            var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            return buildingInfo.LevelDetailInfoList.Count;
        }

        public static string GetGuildBuildingTypeDesc(GuildBuildingType buildingType)
        {
            var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            return StringTableProvider.GetStringInDefaultStringTable(buildingInfo.DescStrKey);
        }

        public static string GetGuildBuildingTypeDetailDesc(GuildBuildingType buildingType)
        {
            var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingType);
            return StringTableProvider.GetStringInDefaultStringTable(buildingInfo.DetailDescStrKey);
        }

        /// <summary>
        /// Checks run in this order: a level of zero or below returns levelZeroDescription, a level
        /// above the configured maximum returns levelMaxDescription, and otherwise the level's own
        /// description is used. A level equal to the maximum still gets its own text. The detail
        /// config is looked up before the range checks, and an empty string comes back when an
        /// in-range level has no detail row.
        /// </summary>
        public static string GetGuildBuildingLevelDesc(
            GuildBuildingType buildingType, int level, 
            string levelZeroDescription = "", 
            string levelMaxDescription = "")
        {
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, level);
            var levelMax = GetGuildBuildingMaxLevel(buildingType);
            if (level <= 0)
            {
                return levelZeroDescription;
            }
            else if (level > levelMax)
            {
                return levelMaxDescription;
            }
            else if (detailConf != null)
            {
                return StringTableProvider.GetStringInDefaultStringTable(detailConf.DescStrKey);
            }

            return String.Empty;
        }

        /// <summary>
        /// Each of the next three helpers reads one sprite field from the detail row for the given
        /// type and level, and returns an empty string when no row exists for that pair.
        /// </summary>
        public static string GetGuildBuildingSpriteResPath(GuildBuildingType buildingType, int buildingLevel)
        {
            var detialConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, buildingLevel);
            if (detialConf != null)
            {
                return detialConf.IconResPath;
            }

            return string.Empty;
        }


        public static string GetGuildBuildingIsStarMapArtResPath(GuildBuildingType buildingType, int buildingLevel)
        {
            var detialConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, buildingLevel);
            if (detialConf != null)
            {
                return detialConf.ModelInStarMapResPath;
            }

            return string.Empty;
        }

        public static string GetGuildBuildingBigDisplayResPath(GuildBuildingType buildingType, int buildingLevel)
        {
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, buildingLevel);
            if(detailConf != null)
            {
                return detailConf.BigDisplayIconResPath;
            }

            return string.Empty;
        }


        /// <summary>
        /// Uses the next level's detail row (m_level + 1), because the deploy item is the one
        /// needed to reach that level; the result is the full icon path of that normal store item.
        /// </summary>
        public static string GetDelpoyItemIconResPath(GuildBuildingInfo buildingInfo)
        {
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(
                buildingInfo.m_buildingType, 
                buildingInfo.m_level + 1);

            return ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, detailConf.DeployItemId);
        }
        
        /// <summary>
        /// Uses the current level's recycle list and appends one icon path per entry, in config
        /// order and without removing duplicates.
        /// </summary>
        public static void CollectRecycleItemIconResPath(List<string> resList, GuildBuildingInfo buildingInfo)
        {
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(
                buildingInfo.m_buildingType,
                buildingInfo.m_level);

            foreach(var itemInfo in detailConf.RecycleItem)
            {
                resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, itemInfo.itemId));
            }
        }

        /// <summary>
        /// Decides whether a building is mid-process for the UI. A zero instance id, or extra info
        /// that hides building details, returns false at once. Deploying and recycling count while
        /// the end time is DateTime.MaxValue (open-ended) or end plus timeRevise seconds is still
        /// after server time. Otherwise an attack preparation or defend wait decides the result on
        /// its own timing, a battle in any other state except the boss wait returns false, and the
        /// boss wait or no battle falls through to the mineral and production end times.
        /// </summary>
        public static bool IsGuildBuildingInProcessing(
            GuildBuildingInfo buildingInfo,
            ProGuildBuildingExInfo buildingExInfo,
            ProGuildBattleClientSyncInfo battleInfo,
            int timeRevise)
        {
            if (buildingInfo.m_instanceId == 0)
            {
                return false;
            }

            if (buildingExInfo != null && !buildingExInfo.ShowBuildingDetailInfo)
            {
                return false;
            }

            var currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();

            switch(buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                case GuildBuildingStatus.Recycling:
                    // timeRevise stretches the end time; with an end of 12:00:00 and timeRevise 5,
                    // the building still counts as processing until server time reaches 12:00:05.
                    if (buildingInfo.m_currStatusEndTime == DateTime.MaxValue 
                        || buildingInfo.m_currStatusEndTime.AddSeconds(timeRevise) > currTime)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    #region SelfBattleProcessing
                    if(battleInfo != null)
                    {
                        if(battleInfo.Status == (ushort)GuildBattleClientStatus.PreparingForAttack
                            || battleInfo.Status == (ushort)GuildBattleClientStatus.WaitingForDefend)
                        {
                            // The battle times arrive as long values and become DateTime through
                            // the ticks constructor; the open-ended test here looks at the start
                            // time, while the deadline test uses the end time.
                            var curStart = new DateTime(battleInfo.CurrStatusStartTime);
                            var curEnd = new DateTime(battleInfo.CurrStatusEndTime);
                            if (curStart == DateTime.MaxValue
                                || curEnd.AddSeconds(timeRevise) > currTime)
                            {
                                return true;
                            }
                            return false;
                        }
                        else if(battleInfo.Status != (ushort)GuildBattleClientStatus.WaitingForBossBattle)
                        {
                            return false;
                        }
                    }
                    #endregion

                    #region NormalProcessing
                    if (buildingExInfo != null)
                    {
                        var mineralTime = DateTime.MinValue;
                        // A zero timestamp means that timer is not set; it stays DateTime.MinValue
                        // and is ignored by the comparison below.
                        if(buildingExInfo.MineralInfo != null && buildingExInfo.MineralInfo.CurrStatusEndTime != 0)
                        {
                            mineralTime = new DateTime(buildingExInfo.MineralInfo.CurrStatusEndTime).AddSeconds(timeRevise);
                        }
                        var produceTime = DateTime.MinValue;
                        if(buildingExInfo.ProduceInfo != null && buildingExInfo.ProduceInfo.ProduceEndTime != 0)
                        {
                            produceTime = new DateTime(buildingExInfo.ProduceInfo.ProduceEndTime).AddSeconds(timeRevise);
                        }
                        
                        // && binds tighter than ||, so this is true when either set timer, after
                        // adding timeRevise, ends after the current server time.
                        if (mineralTime != DateTime.MinValue && mineralTime > currTime
                            || produceTime != DateTime.MinValue && produceTime > currTime)
                        {
                            return true;
                        }
                    }
                    break;
                    #endregion
            }
            return false;
        }

        /// <summary>
        /// Only the anti-teleport info decides the result: it is true while either the effect or
        /// its cooldown is still running at server time.
        /// </summary>
        public static bool IsGuildBuildingInProcessing(
            GuildBuildingInfo buildingInfo,
            GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            var currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
            return antiTeleportInfo.m_antiTeleportEffectCDEndTime > currTime 
                || antiTeleportInfo.m_antiTeleportEffectEndTime > currTime;
        }

        /// <summary>
        /// Returns the full length in seconds of the process a progress bar should span. With
        /// isNextLevel the next level's detail row is used, capped at the configured level count,
        /// so a level-3 building with three levels stays on level 3. Deploying and recycling use
        /// that row's DeployTime or RecycleTime. Otherwise an attack preparation or defend wait
        /// gives the battle's end minus start, then mineral timing is preferred over production
        /// timing, and 0 is returned when none apply.
        /// </summary>
        public static int GetGuildBuildingProcessTimeTotal(
            GuildBuildingInfo buildingInfo,
            ProGuildBuildingExInfo buildingExInfo,
            ProGuildBattleClientSyncInfo battleInfo,
            bool isNextLevel)
        {
            int level = buildingInfo.m_level;
            if (isNextLevel)
            {
                var conf = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)buildingInfo.m_buildingType);
                var levelMax = conf.LevelDetailInfoList.Count;
                level++;
                level = level > levelMax ? levelMax : level;
            }
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingInfo.m_buildingType, level);
            switch(buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                    return detailConf.DeployTime;
                case GuildBuildingStatus.Recycling:
                    return detailConf.RecycleTime;
                default:
                    #region SelfBattleInfo
                    if(battleInfo != null)
                    {
                        var curStart = new DateTime(battleInfo.CurrStatusStartTime);
                        var curEnd = new DateTime(battleInfo.CurrStatusEndTime);
                        if (battleInfo.Status == (ushort)GuildBattleClientStatus.PreparingForAttack)
                        {
                            var processTime = curEnd - curStart;
                            return (int)processTime.TotalSeconds;
                        }
                        else if (battleInfo.Status == (ushort)GuildBattleClientStatus.WaitingForDefend)
                        {
                            var processTime = curEnd - curStart;
                            return (int)processTime.TotalSeconds;
                        }
                    }
                    #endregion

                    #region NormalProcessInfo 
                    if (buildingExInfo != null)
                    {
                        // Unlike IsGuildBuildingInProcessing, a zero timestamp is not filtered
                        // here; the mineral branch wins whenever MineralInfo exists, even if
                        // production is also set.
                        if(buildingExInfo.MineralInfo != null)
                        {
                            var processTime = new DateTime(buildingExInfo.MineralInfo.CurrStatusEndTime)
                                - new DateTime(buildingExInfo.MineralInfo.CurrStatusStartTime);
                            return (int)processTime.TotalSeconds;
                        }
                        else if(buildingExInfo.ProduceInfo != null)
                        {
                            var processTime = new DateTime(buildingExInfo.ProduceInfo.ProduceEndTime)
                                - new DateTime(buildingExInfo.ProduceInfo.ProduceStartTime);
                            return (int)processTime.TotalSeconds;
                        }
                    }
                    #endregion
                    break;
            }

            return 0;
            
        }

        /// <summary>
        /// During the effect this returns the effect length; during the cooldown it returns the
        /// cooldown end minus the effect end, since both spans start at the effect start. With
        /// start 0, effect end 600 s and cooldown end 1800 s, this gives 600 during the effect and
        /// 1200 during the cooldown. After both have ended it returns 0.
        /// </summary>
        public static int GetGuildBuildingProcessTimeTotal(
            GuildBuildingInfo buildingInfo,
            GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();

            var effectTimeTotal = antiTeleportInfo.m_antiTeleportEffectEndTime - antiTeleportInfo.m_antiTeleportEffectStartTime;
            var effectTimeSeconds = effectTimeTotal.TotalSeconds;

            var cdTimeTotal = antiTeleportInfo.m_antiTeleportEffectCDEndTime - antiTeleportInfo.m_antiTeleportEffectStartTime;
            var cdTimeSeconds = cdTimeTotal.TotalSeconds;

            if(antiTeleportInfo.m_antiTeleportEffectEndTime > currTime)
            {
                return (int)effectTimeSeconds;
            }
            else if(antiTeleportInfo.m_antiTeleportEffectCDEndTime > currTime)
            {
                return (int)(cdTimeSeconds - effectTimeSeconds);
            }

            return 0;
            
        }

        /// <summary>
        /// Returns the seconds left until the current process ends. An attack preparation or defend
        /// wait is checked first, before the building status, so a battle timer takes precedence
        /// here, which is the reverse of the order IsGuildBuildingInProcessing uses. The result is
        /// not clamped and turns negative once the end has passed.
        /// </summary>
        public static double GetGuildBuildingProcessTimeLeft(
            GuildBuildingInfo buildingInfo,
            ProGuildBuildingExInfo buildingExInfo,
            ProGuildBattleClientSyncInfo battleInfo)
        {
            var playerCtx = GameManager.Instance.PlayerContext;

            if(battleInfo != null)
            {
                var endTime = new DateTime(battleInfo.CurrStatusEndTime);
                if(battleInfo.Status == (ushort)GuildBattleClientStatus.PreparingForAttack
                    || battleInfo.Status == (ushort)GuildBattleClientStatus.WaitingForDefend)
                {
                    var processTime = endTime - playerCtx.GetCurrServerTime();
                    return processTime.TotalSeconds;
                }
            }
            switch(buildingInfo.m_status)
            {
                case GuildBuildingStatus.Deploying:
                case GuildBuildingStatus.Recycling:
                    var leftTime = buildingInfo.m_currStatusEndTime - playerCtx.GetCurrServerTime();
                    return leftTime.TotalSeconds;
                default:
                    #region NormalProcessing
                    if(buildingExInfo != null)
                    {
                        if(buildingExInfo.MineralInfo != null)
                        {
                            var mineralLeftTime = new DateTime(buildingExInfo.MineralInfo.CurrStatusEndTime) - playerCtx.GetCurrServerTime();
                            return mineralLeftTime.TotalSeconds;
                        }
                        else if(buildingExInfo.ProduceInfo != null)
                        {
                            // Production time already bought with speed-ups is subtracted; an end
                            // 300 s away with ProduceSpeedUpTime 60 leaves 240 s.
                            var produceLeftTime = new DateTime(buildingExInfo.ProduceInfo.ProduceEndTime) - playerCtx.GetCurrServerTime();
                            var speedUpTime = buildingExInfo.ProduceInfo.ProduceSpeedUpTime;
                            return produceLeftTime.TotalSeconds - speedUpTime;
                        }
                    }
                    #endregion
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Counts down to the effect end while the effect runs, then to the cooldown end, and
        /// returns 0 when neither is in the future; this pairs with the anti-teleport overload of
        /// GetGuildBuildingProcessTimeTotal.
        /// </summary>
        public static double GetGuildBuildingProcessTimeLeft(
            GuildBuildingInfo buildingInfo,
            GuildAntiTeleportEffectInfo antiTeleportInfo)
        {
            var currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
            if(antiTeleportInfo.m_antiTeleportEffectEndTime > currTime)
            {
                var leftTime = antiTeleportInfo.m_antiTeleportEffectEndTime - currTime;
                return leftTime.TotalSeconds;
            }
            else if(antiTeleportInfo.m_antiTeleportEffectCDEndTime > currTime)
            {
                var leftTime = antiTeleportInfo.m_antiTeleportEffectCDEndTime - currTime;
                return leftTime.TotalSeconds;
            }
            return 0;
        }

        /// <summary>
        /// A regular guild building is any type that is not one of the four control-HUD shield
        /// types and is neither the None nor the Max marker.
        /// </summary>
        public static bool IsGuildBuilding(GuildBuildingType buildingType)
        {
            return !IsControlHudBuilding(buildingType) 
                && buildingType != GuildBuildingType.GuildBuildingType_Max
                && buildingType != GuildBuildingType.GuildBuildingType_None;
        }

        public static bool IsControlHudBuilding(GuildBuildingType type)
        {
            return type == GuildBuildingType.GuildBuildingType_BuildingShieldDestabiliser
                || type == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser1
                || type == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser2
                || type == GuildBuildingType.GuildBuildingType_ControllShieldStabiliser3;
        }

        /// <summary>
        /// Resolves the scene for a sentry entry by the first set field, in this order: quest id,
        /// then signal id, then building type (which uses the first scene in that building's list),
        /// then an explicit scene config id. It returns null when none of them is set.
        /// </summary>
        public static ConfigDataSceneInfo GetSceneInfoBySignalInfo(GuildSentryInterestScene guildSentrySignalInfo)
        {
            if (guildSentrySignalInfo.questId != 0)
            {
                var questConf = ConfigDataLoader.GetConfigDataQuestInfo(guildSentrySignalInfo.questId);
                return ConfigDataLoader.GetConfigDataSceneInfo(questConf.QuestSceneId);
            }
            else if (guildSentrySignalInfo.signalId != 0)
            {
                var signalInfo = ConfigDataLoader.GetConfigDataSignalInfo(guildSentrySignalInfo.signalId);
                return ConfigDataLoader.GetConfigDataSceneInfo(signalInfo.SceneId);
            }
            else if (guildSentrySignalInfo.buildingType != GuildBuildingType.GuildBuildingType_None)
            {
                var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)guildSentrySignalInfo.buildingType);
                return ConfigDataLoader.GetConfigDataSceneInfo(buildingInfo.SceneIdList[0]);
            }
            else if (guildSentrySignalInfo.sceneConfigId != 0)
            {
                return ConfigDataLoader.GetConfigDataSceneInfo(guildSentrySignalInfo.sceneConfigId);
            }

            return null;
        }

        /// <summary>
        /// A nonzero sceneConfigId is used directly; otherwise the scene is resolved through
        /// GetSceneInfoBySignalInfo. Quest and invade scenes take their limits from the quest or
        /// signal config, while building scenes and all other types use the scene's own list. The
        /// returned list comes straight from config data, and null means no scene was found.
        /// </summary>
        public static List<ShipType> GetGuildSentryShipLimitTypes(GuildSentryInterestScene guildSentrySignalInfo)
        {
            List<ShipType> shipTypes = null;

            ConfigDataSceneInfo sceneInfo = guildSentrySignalInfo.sceneConfigId != 0 ?
                ConfigDataLoader.GetConfigDataSceneInfo(guildSentrySignalInfo.sceneConfigId) : GetSceneInfoBySignalInfo(guildSentrySignalInfo);

            if (sceneInfo != null)
            {
                switch (sceneInfo.SceneType)
                {
                    case SceneType.SceneType_GuildBuildingScene:
                        shipTypes = sceneInfo.ShipTypeLimit;
                        break;
                    case SceneType.SceneType_Quest:
                        ConfigDataQuestInfo questInfo = ConfigDataLoader.GetConfigDataQuestInfo(guildSentrySignalInfo.questId);
                        shipTypes = questInfo.ShipTypeLimit;
                        break;
                    case SceneType.SceneType_Invade:
                        ConfigDataSignalInfo signalInfo = ConfigDataLoader.GetConfigDataSignalInfo(guildSentrySignalInfo.signalId);
                        shipTypes = signalInfo.ShipTypeLimit;
                        break;
                    default:
                        shipTypes = sceneInfo.ShipTypeLimit;
                        break;
                }
            }

            return shipTypes;
        }

        /// <summary>
        /// The cached info and building versions go into the request (0 and 0 when nothing is
        /// cached) along with forceRefresh. The handler must be attached before Start so the stop
        /// event cannot be missed.
        /// </summary>
        public static void SendGuildSolarSystemInfoReq(int solarSystemId, Action<bool> onEnd, bool forceRefresh = false)
        {
            var info = PlayerCtx.GetLBGuild().GetGuildSolarSystemInfo(solarSystemId);
            int version = 0;
            int buildingVer = 0;
            if (info != null)
            {
                version = info.m_version;
                buildingVer = info.m_buildingVersion;
            }
            var task = new GuildSolarSystemInfoReqNetTask(solarSystemId, version, buildingVer, forceRefresh);
            task.EventOnStop += (Task task1) =>
            {
                var reqTask = task1 as GuildSolarSystemInfoReqNetTask;
                // A network error, or a task of an unexpected type, reports false without an error
                // tip; server-side failures below show a tip and then report false.
                if (reqTask == null || reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }

                    return;
                }

                if (reqTask.m_result != (int)ProErrorCodes.ERR_Success)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result);
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == (int)ProErrorCodes.ERR_Success);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Checks the next level's building requirements against the solar system's current
        /// buildings and shows a tip only for the first unmet one, because of the break. isDeploy
        /// chooses between the deploy and redeploy wording.
        /// </summary>
        public static void OutputGuildBuildingUpdateRequiredError(
            int solarSystemId, GuildBuildingInfo buildingInfo, bool isDeploy = true)
        {
            var solarSystemInfo = PlayerCtx.GetLBGuild().GetGuildSolarSystemInfo(solarSystemId);

            var detailConf = GuildBase.GetGuildBuildingLevelDetailConf(
                buildingInfo.m_buildingType,
                buildingInfo.m_level + 1);
            foreach (var info in detailConf.BuildingRequire)
            {
                var requiredBulding = solarSystemInfo.GetGuildBuildingByType((GuildBuildingType)info.Id, false);
                if (requiredBulding == null || requiredBulding.m_level < info.Level)
                {
                    var tableId = isDeploy ? StringTableId.StringTableId_GuildBuildingDeployUpdateRequired :
                        StringTableId.StringTableId_GuildBuildingReDeployUpdateRequired;
                    var deployTips = StringFormatUtil.GetStringInStringTableWithId(tableId);
                    var tipStr = string.Format(deployTips, info.Level, GetGuildBuildingName((GuildBuildingType)info.Id));
                    TipWindowUITask.ShowTipWindow(tipStr);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks the flourish requirement first, then each required building, and returns false at
        /// the first failure with requirementStr describing it. The target level and the flourish
        /// level are both capped at 5 here. For example, a level-2 building targets level 3; if
        /// that row needs flourish 2 while the system is at 1, the result is false with the prefix,
        /// a colon and the ConvertIntToRomeNum form of 2.
        /// </summary>
        public static bool CheckGuildBuildUpdateRequirement(
            int solarSystemId, GuildBuildingInfo buildingInfo, out string requirementStr)
        {
            requirementStr = string.Empty;
            var solarSystemInfo = PlayerCtx.GetLBGuild().GetGuildSolarSystemInfo(solarSystemId);

            var levelMax = 5;
            var flourishLevel = GetGuildSolarSystemFlourishLevel(solarSystemInfo.m_flourishValue, levelMax, solarSystemId);

            var tarLevel = buildingInfo.m_level + 1;
            tarLevel = tarLevel > levelMax ? levelMax : tarLevel;
            var detailConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(
                buildingInfo.m_buildingType, 
                tarLevel);

            var requireFlourishLevel = detailConf.SolarSystemFlourishLevel;
            var strPrefix = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBuildingFlourishRequest);
            var flourishRequireStr = strPrefix + ":" + StringFormatUtil.ConvertIntToRomeNum(requireFlourishLevel);
            if(requireFlourishLevel > flourishLevel)
            {
                requirementStr = flourishRequireStr;
                return false;
            }
            
            foreach(var info in detailConf.BuildingRequire)
            {
                var requiredBulding = solarSystemInfo.GetGuildBuildingByType((GuildBuildingType)info.Id, false);
                if(requiredBulding == null || requiredBulding.m_level < info.Level)
                {
                    // An unmet building requirement reads as the building name followed by ":Lv."
                    // and the required level, for example "Name:Lv.3".
                    requirementStr = string.Format("{0}:Lv.{1}", 
                        GetGuildBuildingName((GuildBuildingType)info.Id), info.Level);
                    return false;
                }
            }

            // When every check passes, the string still shows the flourish requirement so the UI
            // can display it as met.
            requirementStr = flourishRequireStr;

            return true;
        }

        /// <summary>
        /// Speed-up levels not listed give an empty string.
        /// </summary>
        public static string GetGuildSpeedUpLevelDesc(GuildProductionSpeedUpLevel level)
        {
            switch(level)
            {
                case GuildProductionSpeedUpLevel.LowLevel:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProductionLowSpeedUpDesc);
                case GuildProductionSpeedUpLevel.MidLevel:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProductionMidSpeedUpDesc);
                case GuildProductionSpeedUpLevel.HighLevel:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProductionHighSpeedUpDesc);
            }

            return string.Empty;
        }

        /// <summary>
        /// Puts the localized solar system name into the production line suffix format; an unknown
        /// solar system id gets the generic galaxy factory text instead.
        /// </summary>
        public static string GetGuildProductionLineName(int solarSystemId)
        {
            var ssInfo = GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if(ssInfo != null)
            {
                var ssName = StarMapUIHelper.GetSolarSystemName(ssInfo);
                return string.Format(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildProductionLineNameSuffix),
                    ssName);
            }

            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GalaxyFactory);
        }

        /// <summary>
        /// Sends the logic block's current production data version and reports true only when the
        /// result is ERR_Success; this helper shows no tip on failure.
        /// </summary>
        public static void GetGuildProductionData(Action<bool> onEnd)
        {
            Debug.Log("GuildProduceUITask::GetGuildProductionData");
            var task = new GetGuildProductionInfoReqNetTask(PlayerCtx.GetLBGuild().GetGuildProductionDataVersion());
            task.EventOnStop += (Task task1) =>
            {
                if (onEnd != null)
                {
                    onEnd(((GetGuildProductionInfoReqNetTask)task1).Result == (int)ProErrorCodes.ERR_Success);
                }
            };
            task.Start();
        }

        /// <summary>
        /// A lazy iterator: the five categories come out in this fixed order each time it is
        /// enumerated, and nothing is cached.
        /// </summary>
        public static IEnumerable<NpcShopItemCategory> GetGuildPurchaseItemTypes()
        {
            yield return NpcShopItemCategory.NpcShopItemCategory_Ship;
            yield return NpcShopItemCategory.NpcShopItemCategory_Weapon;
            yield return NpcShopItemCategory.NpcShopItemCategory_Device;
            yield return NpcShopItemCategory.NpcShopItemCategory_Component;
            yield return NpcShopItemCategory.NpcShopItemCategory_Ammo;
        }
        #endregion

        /// <summary>
        /// Joins the names of every position the member holds, in enum order from 0 up to
        /// FleetPosition_Max, placing the separator only between names via hasOne. With
        /// showSubstituteSeq, a substitute sequence of 0 or more appends the navigator or fire
        /// controller name plus the substitute text. A member holding two positions with separator
        /// "/" yields "A/B".
        /// </summary>
        public static string GetFleetMemberPositionStr(GuildFleetMemberInfo basicInfo, string separator, bool showSubstituteSeq = true)
        {
            var sb = new StringBuilder();
            bool hasOne = false;
            for(ushort posIndex = 0; posIndex < (ushort)FleetPosition.FleetPosition_Max; posIndex++)
            {
                var position = (FleetPosition)posIndex;
                if (basicInfo.CheckFleetPosition(position))
                {
                    if(hasOne)
                    {
                        sb.Append(separator);
                    }
                    sb.Append(GetGuildFleetPositionName(position));
                    hasOne = true;
                }
            }

            if(showSubstituteSeq && basicInfo.m_navigatorSubstituteSeq >= 0)
            {
                if(hasOne)
                {
                    sb.Append(separator);
                }
                sb.Append(GetGuildFleetPositionName(FleetPosition.FleetPosition_Navigator));
                sb.Append(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Substitute));
                hasOne = true;
            }
            if(showSubstituteSeq && basicInfo.m_fireControllerSubstituteSeq >= 0)
            {
                if(hasOne)
                {
                    sb.Append(separator);
                }
                sb.Append(GetGuildFleetPositionName(FleetPosition.FleetPosition_FireController));
                sb.Append(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Substitute));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Joins the names in list order with the separator between them; an empty list gives an
        /// empty string.
        /// </summary>
        public static string GetFleetMemberPositionStr(List<FleetPosition> positionList, string separator)
        {
            var sb = new StringBuilder();
            bool hasOne = false;
            foreach (var position in positionList)
            {
                if (hasOne)
                {
                    sb.Append(separator);
                }
                sb.Append(GetGuildFleetPositionName(position));
                hasOne = true;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same join as the FleetPosition overload, but each uint is cast to FleetPosition first.
        /// </summary>
        public static string GetFleetMemberPositionStr(List<uint> positionList, string separator)
        {
            var sb = new StringBuilder();
            bool hasOne = false;
            foreach (var position in positionList)
            {
                if (hasOne)
                {
                    sb.Append(separator);
                }
                sb.Append(GetGuildFleetPositionName((FleetPosition)position));
                hasOne = true;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads the position's config row and returns its localized name from the default string
        /// table.
        /// </summary>
        public static string GetGuildFleetPositionName(FleetPosition position)
        {
            var fleetPosInfo = ConfigDataLoader.GetConfigDataFleetPositionInfo((int)position);
            return StringTableProvider.GetStringInDefaultStringTable(fleetPosInfo.NameStrKey);
        }

        /// <summary>
        /// Same callback pattern as SendGuildSolarSystemInfoReq: network failure gives false
        /// without a tip, and a server error shows a tip before reporting false.
        /// </summary>
        public static void SendGuildOccupiedSolarSystemInfoReq(Action<bool> onEnd)
        {
            var task = new GuildOccupiedSolarSystemInfoReqNetTask();
            task.EventOnStop += (Task task1) =>
            {
                var reqTask = task1 as GuildOccupiedSolarSystemInfoReqNetTask;
                if (reqTask == null || reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }

                    return;
                }

                if (reqTask.m_result != (int)ProErrorCodes.ERR_Success)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.m_result);
                }
                if (onEnd != null)
                {
                    onEnd(reqTask.m_result == (int)ProErrorCodes.ERR_Success);
                }
            };
            task.Start();
        } 

        /// <summary>
        /// Sort order for building lists. Placed buildings that are not deploying come first, then
        /// deploying ones, then entries with a zero instance id; each group is ordered by building
        /// type value. Type values are subtracted, so types 3 and 5 give -2 and type 3 sorts first.
        /// The reference check returns 0 for the same object, as a comparison must.
        /// </summary>
        public static int CompareForGuildBuildlingList(
            GuildBuildingInfo a, GuildBuildingInfo b)
        {
            if(object.ReferenceEquals(a, b))
            {
                return 0;
            }

            bool aExist = a.m_instanceId != 0
                    && a.m_status != GuildBuildingStatus.Deploying;
            bool bExist = b.m_instanceId != 0
                    && b.m_status != GuildBuildingStatus.Deploying;
            if (aExist && !bExist)
            {
                return -1;
            }
            else if (!aExist && bExist)
            {
                return 1;
            }
            else if (aExist)
            {
                return (int)(a.m_buildingType) - (int)(b.m_buildingType);
            }


            bool aDploying =  a.m_instanceId != 0
                    && a.m_status == GuildBuildingStatus.Deploying;
            bool bDploying = b.m_instanceId != 0
                    && b.m_status == GuildBuildingStatus.Deploying;
            if (aDploying && !bDploying)
            {
                return -1;
            }
            else if (!aDploying && bDploying)
            {
                return 1;
            }
            else if(aDploying)
            {
                return (int)(a.m_buildingType) - (int)(b.m_buildingType);
            }


            // By this point neither entry is placed or deploying, so only entries with a zero
            // instance id are left, and the building type decides their order.
            if (a.m_instanceId == 0 && b.m_instanceId != 0)
            {
                return 1;
            }
            else if (a.m_instanceId != 0 && b.m_instanceId == 0)
            {
                return -1;
            }
            else
            {
                return (int)(a.m_buildingType) - (int)(b.m_buildingType);
            }
        }

        /// <summary>
        /// Wraps the code name in square brackets, so "ABC" becomes "[ABC]".
        /// </summary>
        public static string GetGuildCodeNameShowStr(string codeName)
        {
            return string.Format("[{0}]", codeName);
        }

        /// <summary>
        /// Formats a kill-to-loss ratio for display. No kills gives "0", kills with no losses gives
        /// "100", and the ratio is capped at "100". Otherwise at most one decimal is kept: 7 kills
        /// and 2 losses give "3.5", 1 and 3 give "0.3", and 500 and 2 give "100".
        /// </summary>
        public static string GetKill2DestoryRate(double kill, double loss)
        {
            if (kill <= 0)
            {
                return "0";
            }
            else if (loss <= 0)
            {
                return "100";
            }
            double rate = kill / loss;
            if (rate > 100)
            {
                return "100";
            }
            else
            {
                return rate.ToString("0.#");
            }
        }

        /// <summary>
        /// An extension method; a report with no defender guild info counts as an NPC defender.
        /// </summary>
        public static bool IsNpcDefender(this GuildBattleReportInfo battleReport)
        {
            return battleReport.m_defenderGuildInfo == null
                || CommonLogicUtil.CheckNpcGuildId(battleReport.m_defenderGuildInfo.m_guild);
        }

        /// <summary>
        /// In a system with a nonzero security level, or one where player sovereignty is disabled,
        /// the grand faction icon is used. Otherwise the occupier's logo is added: an NPC guild's
        /// logo icon through the guild logic block, or a player guild's logo parts through
        /// CollectLogoResForLoad. The default logo is always appended last, even when it is already
        /// in the list.
        /// </summary>
        public static void CollectSSystemOccupyFactionIconResPath(int solarSystemId, List<string> resPathList)
        {
            var ssInfo = GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if(ssInfo != null)
            {
                if(ssInfo.EditorChannelInfo.SecurityLevel != 0 || !CommonLogicUtil.CheckSolarSystemEnablePlayerSovereignty(solarSystemId))
                {
                    resPathList.Add(StarMapUIHelper.GetSolarSystemGrandFactionIconResPath(ssInfo));
                }
                else
                {
                    bool isNpcGuild;
                    var occupyGuildId = PlayerCtx.GetLBStarMapGuildOccupy().GetSolarSystemOccpuyGuild(solarSystemId, out isNpcGuild);
                    if (isNpcGuild)
                    {
                        var intl = PlayerCtx.GetLBGuild();
                        if(intl != null)
                        {
                            var npcGuildInfo = intl.GetNpcGuildInfo(occupyGuildId);
                            if (npcGuildInfo != null)
                            {
                                var resPath = CommonLogicUtil.GetIconSpriteResFullPath(GuildNpcGuildIconEditorResPath, npcGuildInfo.LogoIconAssetPath);
                                resPathList.Add(resPath);
                            }
                        }
                    }
                    else
                    {
                        var simpleInfo = PlayerCtx.GetLBStarMapGuildOccupy().GetStarMapGuildSimpleInfo(occupyGuildId);
                        if(simpleInfo != null)
                        {
                            CollectLogoResForLoad(simpleInfo.m_logoInfo, resPathList);
                        }
                    }
                }
            }

            resPathList.Add(DefaultLogoResPath);
        }

        /// <summary>
        /// Parses comma-separated 0–255 components into a Color by dividing each by 255.
        /// "255,128,0" gives roughly (1, 0.502, 0) with the default alpha, and a fourth value sets
        /// alpha. A null or empty string returns white silently, while an unparsable part or a
        /// count other than 3 or 4 logs an error and returns white.
        /// </summary>
        public static Color GetColorFromString(string colorData)
        {
            if(string.IsNullOrEmpty(colorData))
            {
                return Color.white;
            }

            string[] strs = colorData.Split(',');
            List<float> nums = new List<float>();
            float parseRes;
            foreach (string str in strs)
            {
                if (float.TryParse(str, out parseRes))
                {
                    nums.Add(parseRes / 255f);
                }
                else
                {
                    if(!string.IsNullOrEmpty(colorData))
                    {
                        Debug.LogError(string.Format("GetColorFromString() colorData Error:{0}", colorData));
                    }
                    return Color.white;
                }
            }

            switch (nums.Count)
            {
                case 3:
                    return new Color(nums[0], nums[1], nums[2]);
                case 4:
                    return new Color(nums[0], nums[1], nums[2], nums[3]);
                default:
                    if (!string.IsNullOrEmpty(colorData))
                    {
                        Debug.LogError(string.Format("GetColorFromString() colorData Error:{0}", colorData));
                    }
                    return Color.white;
            }
        }

        /// <summary>
        /// Recomputed on every read; it is the fallback logo sprite in the NPC icon folder, and the
        /// logo collectors add it before anything else.
        /// </summary>
        public static string DefaultLogoResPath
        {
            get
            {
                return 
                    CommonLogicUtil.GetIconSpriteResFullPath(
                        GuildNpcGuildIconEditorResPath, 
                        "Icon_UI_factionlogo_999");
            }
        }

        /// <summary>
        /// Adds the default logo once, then the NPC guild's configured logo icon if the id has a
        /// config entry. Only when it has none are the logo's background and painting added, using
        /// guild-table lookups with their default fallbacks; these two are added without a
        /// duplicate check.
        /// </summary>
        public static void GetNpcLogoResPath(int npcGuildId, List<string> resList, GuildLogoInfo logoInfo = null)
        {
            if(!resList.Contains(DefaultLogoResPath))
            {
                resList.Add(DefaultLogoResPath);
            }
            
            var npcGuilInfo = ConfigDataLoader.GetConfigDataNpcGuildInfo(npcGuildId);
            if(npcGuilInfo != null)
            {
                resList.Add(CommonLogicUtil.GetIconSpriteResFullPath(GuildNpcGuildIconEditorResPath, npcGuilInfo.LogoIconAssetPath));
            }
            else if(logoInfo != null)
            {
                var bgRes = GetLogoResPathById(logoInfo.GetBgId(),
                    LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Guild);
                if(!string.IsNullOrEmpty(bgRes))
                {
                    resList.Add(bgRes);
                }
                var paintRes = GetLogoResPathById(logoInfo.GetPaintingId(),
                    LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Guild);
                if (!string.IsNullOrEmpty(paintRes))
                {
                    resList.Add(paintRes);
                }
            }
        }

        /// <summary>
        /// Guild version of the logo collector: the default logo is added first, even when logoInfo
        /// is null, and then the background and painting paths, each resolved with fallbacks and
        /// added only when non-empty.
        /// </summary>
        public static void GetLogoResByLogoInfo(GuildLogoInfo logoInfo, List<string> resList)
        {
            if (!resList.Contains(DefaultLogoResPath))
            {
                resList.Add(DefaultLogoResPath);
            }
            if (logoInfo == null)
            {
                return;
            }
            var bgRes = GetLogoResPathById(logoInfo.GetBgId(),
                    LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Guild);
            if (!string.IsNullOrEmpty(bgRes))
            {
                resList.Add(bgRes);
            }
            var paintRes = GetLogoResPathById(logoInfo.GetPaintingId(),
                LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Guild);
            if (!string.IsNullOrEmpty(paintRes))
            {
                resList.Add(paintRes);
            }
        }

        /// <summary>
        /// Same as the guild overload, but the parts are looked up in the alliance icon tables.
        /// </summary>
        public static void GetLogoResByLogoInfo(AllianceLogoInfo logoInfo, List<string> resList)
        {
            if (!resList.Contains(DefaultLogoResPath))
            {
                resList.Add(DefaultLogoResPath);
            }
            if (logoInfo == null)
            {
                return;
            }
            var bgRes = GetLogoResPathById(logoInfo.GetBgId(),
                    LogoHelper.LogoPositionType.BG, LogoHelper.LogoUsageType.Alliance);
            if (!string.IsNullOrEmpty(bgRes))
            {
                resList.Add(bgRes);
            }
            var paintRes = GetLogoResPathById(logoInfo.GetPaintingId(),
                LogoHelper.LogoPositionType.Painting, LogoHelper.LogoUsageType.Alliance);
            if (!string.IsNullOrEmpty(paintRes))
            {
                resList.Add(paintRes);
            }
        }

        public static void GetAllRegionResources(List<string> resList)
        {
        }

        /// <summary>
        /// Picks the alliance tables for Alliance usage and the guild tables for any other usage,
        /// and the background table for BG or the painting table otherwise. An id with no config
        /// entry falls back to the asset of the first entry in the same table, so the result always
        /// points into the logo folder.
        /// </summary>
        public static string GetLogoResPathById(int id, LogoHelper.LogoPositionType position, LogoHelper.LogoUsageType usage)
        {
            if (usage == LogoHelper.LogoUsageType.Alliance)
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgConf = ConfigDataLoader.GetConfigDataAllianceIconBGList(id);
                    return CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                        bgConf == null ? GetDefaultLogoResPathById(position, usage) : bgConf.AssetPath);
                }
                else
                {
                    var paintConf = ConfigDataLoader.GetConfigDataAllianceIconPaintingList(id);
                    return CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                        paintConf == null ? GetDefaultLogoResPathById(position, usage) : paintConf.AssetPath);
                }
            }
            else
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgConf = ConfigDataLoader.GetConfigDataGuildIconBGList(id);
                    return CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                        bgConf == null ? GetDefaultLogoResPathById(position, usage) : bgConf.AssetPath);
                }
                else
                {
                    var paintConf = ConfigDataLoader.GetConfigDataGuildIconPaintingList(id);
                    return CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/",
                        paintConf == null ? GetDefaultLogoResPathById(position, usage) : paintConf.AssetPath);
                }
            }
        }

        /// <summary>
        /// Returns the asset path of the first entry the matching table enumerates; LINQ First
        /// throws InvalidOperationException if that table is empty.
        /// </summary>
        public static string GetDefaultLogoResPathById(LogoHelper.LogoPositionType position, LogoHelper.LogoUsageType usage)
        {
            string resPath;
            if (usage == LogoHelper.LogoUsageType.Alliance)
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgData = ConfigDataLoader.GetAllConfigDataAllianceIconBGList().First();

                    resPath = bgData.Value.AssetPath;
                }
                else
                {
                    var paintingData = ConfigDataLoader.GetAllConfigDataAllianceIconPaintingList().First();
                    resPath = paintingData.Value.AssetPath;
                }
            }
            else
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgData = ConfigDataLoader.GetAllConfigDataGuildIconBGList().First();

                    resPath = bgData.Value.AssetPath;
                }
                else
                {
                    var paintingData = ConfigDataLoader.GetAllConfigDataGuildIconPaintingList().First();
                    resPath = paintingData.Value.AssetPath;
                }
            }

            return resPath;
        }

        /// <summary>
        /// Reads only the guild color tables, for guild and alliance logos alike; a missing entry
        /// gives white, and otherwise the entry's ColorIndex is parsed by GetColorFromString.
        /// </summary>
        public static Color GetLogoColorById(int id, LogoHelper.LogoPositionType position)
        {
            if (position == LogoHelper.LogoPositionType.BG)
            {
                var bgConf = ConfigDataLoader.GetConfigDataGuildIconBGColorList(id);

                return bgConf == null ? Color.white : GetColorFromString(bgConf.ColorIndex);
            }
            else
            {
                var paintConf = ConfigDataLoader.GetConfigDataGuildIconPaintingColorList(id);
                return paintConf == null ? Color.white : GetColorFromString(paintConf.ColorIndex);
            }
        }

        /// <summary>
        /// Returns the key of the same first entry whose asset GetDefaultLogoResPathById returns,
        /// so the default id and the default sprite stay paired; an empty table makes First throw.
        /// </summary>
        public static int GetDefaultIdOfLogo(LogoHelper.LogoPositionType position, LogoHelper.LogoUsageType usage)
        {
            int id;
            if (usage == LogoHelper.LogoUsageType.Alliance)
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgData = ConfigDataLoader.GetAllConfigDataAllianceIconBGList().First();
                    id = bgData.Key;
                }
                else
                {
                    var paintingData = ConfigDataLoader.GetAllConfigDataAllianceIconPaintingList().First();
                    id = paintingData.Key;
                }
            }
            else
            {
                if (position == LogoHelper.LogoPositionType.BG)
                {
                    var bgData = ConfigDataLoader.GetAllConfigDataGuildIconBGList().First();
                    id = bgData.Key;
                }
                else
                {
                    var paintingData = ConfigDataLoader.GetAllConfigDataGuildIconPaintingList().First();
                    id = paintingData.Key;
                }
            }
            return id;
        }

        /// <summary>
        /// Appends the building type sprites for preloading; the destabiliser path is added twice,
        /// so a caller that needs unique entries must remove duplicates itself.
        /// </summary>
        public static void CollectAllGuildBuildingRes(List<string> resList)
        {
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildHQ.png@GuildHQ");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildMiningStation.png@GuildMiningStation");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildFactroy.png@GuildFactroy");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildSentry.png@GuildSentry");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/ControllShieldStabiliser.png@ControllShieldStabiliser");
        }

        /// <summary>
        /// All three shield stabiliser types share one sprite, and any type not listed, None
        /// included, falls back to the destabiliser sprite rather than an empty path.
        /// </summary>
        public static string GetGuildBuildingTypeResPath(GuildBuildingType type)
        {
            switch(type)
            {
                case GuildBuildingType.GuildBuildingType_GuildHQ:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildHQ.png@GuildHQ";
                case GuildBuildingType.GuildBuildingType_GuildMiningStation:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildMiningStation.png@GuildMiningStation";
                case GuildBuildingType.GuildBuildingType_GuildFactroy:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildFactroy.png@GuildFactroy";
                case GuildBuildingType.GuildBuildingType_GuildSentry:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/GuildSentry.png@GuildSentry";
                case GuildBuildingType.GuildBuildingType_BuildingShieldDestabiliser:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser";
                case GuildBuildingType.GuildBuildingType_ControllShieldStabiliser1:
                case GuildBuildingType.GuildBuildingType_ControllShieldStabiliser2:
                case GuildBuildingType.GuildBuildingType_ControllShieldStabiliser3:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/ControllShieldStabiliser.png@ControllShieldStabiliser";
                default:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/BuildingShieldDestabiliser.png@BuildingShieldDestabiliser";
            }
        }

        /// <summary>
        /// When no info object is passed and the id is positive, the cached solar system info is
        /// looked up. The system counts as settling while server time is before the earliest next
        /// sovereign battle start, and a missing info object gives false.
        /// </summary>
        public static bool IsSolarSystemInSettlementStage(GuildSolarSystemInfoClient solarSystemInfo, int solarSystemId = 0)
        {
            if(solarSystemInfo == null && solarSystemId > 0)
            {
                solarSystemInfo = PlayerCtx.GetLBGuild().GetGuildSolarSystemInfo(solarSystemId);
            }
            if (solarSystemInfo != null)
            {
                return solarSystemInfo.m_nextSovereignBattleStartMinTime > PlayerCtx.GetCurrServerTime();
            }

            return false;
        }

        /// <summary>
        /// Checks guild membership first (a guild id of 0 means none) and then the supplies manager
        /// permission. Each failure shows its own tip and returns false.
        /// </summary>
        public static bool CheckGuildPermissionForBlackMarket()
        {
            var clientLb = PlayerCtx.GetLBGuild();
            if (clientLb.GetGuildId() == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil
                    .GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild));

                return false;
            }

            if (!clientLb.CheckGuildPermission(GuildPermission.GuildPermission_GuildSuppliesManager))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil
                    .GetStringInStringTableWithId(StringTableId.StringTableId_NoPermission));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps only items in the base store that pass every filter; one false result drops the
        /// item. An empty filter list returns every base-store item, in the logic block's order.
        /// </summary>
        public static List<ILBStoreItemClient> GetGuildFilteredItemList(
            List<Func<ILBStoreItemClient, bool>> filterlist)
        {
            List<ILBStoreItemClient> guildItemList = new List<ILBStoreItemClient>();
            var logicBlock = PlayerCtx.GetLBGuild();
            var lbGuildItemList = logicBlock.GetGuildItemStoreInfo();
            foreach (var lbItem in lbGuildItemList)
            {
                if (!lbItem.IsInBaseStore())
                {
                    continue;
                }

                bool toContinue = false;
                foreach (var filter in filterlist)
                {
                    if (!filter(lbItem as ILBStoreItemClient))
                    {
                        toContinue = true;
                        break;
                    }
                }

                if (toContinue)
                {
                    continue;
                }

                guildItemList.Add(lbItem as ILBStoreItemClient);
            }

            return guildItemList;
        }

        /// <summary>
        /// Asks for confirmation only when needConfirm is set and someone other than this user
        /// holds the hangar lock; confirming sends the lock request and cancelling reports false.
        /// </summary>
        public static void TryLockingGuildFlagShipHangar(bool needConfirm, Action<bool> onEnd)
        {
            if (needConfirm && PlayerCtx.GetLBGuild().GetShipHangarLockMaster() != PlayerCtx.m_gameUserId)
            {
                MsgBoxUITask.ShowMsgBox(
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipNeedLockFrist),
                    null,
                    StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgBoxTipsTitle),
                    () =>
                    {
                        SendGuildFlagShipHangarLockingReq(onEnd);
                    },
                    () =>
                    {
                        if (onEnd != null)
                        {
                            onEnd(false);
                        }
                    });
            }
            else
            {
                SendGuildFlagShipHangarLockingReq(onEnd);
            }
        }

        /// <summary>
        /// The local pre-check stops the request unless it fails only because the lock is already
        /// active, which still goes to the server. A server result of success or "already active"
        /// both report true, so the caller treats an existing lock as obtained.
        /// </summary>
        private static void SendGuildFlagShipHangarLockingReq(Action<bool> onEnd)
        {
            int errCode;
            if (!PlayerCtx.GetLBGuild().CheckForGuildFlagShipHangarLocking(out errCode)
                && errCode != (int)ProErrorCodes.ERR_GuildFlagShipsBuildingLockAlreadyActived)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errCode);

                if (onEnd != null)
                {
                    onEnd(false);
                }

                return;
            }

            var task = new GuildFlagShipHangarLockingReqNetTask(true);
            task.EventOnStop += (Task task1) =>
            {
                var reqTask  = task1 as GuildFlagShipHangarLockingReqNetTask;
                if(reqTask == null || reqTask.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }

                    return;
                }
                if (reqTask.Result == (int)ProErrorCodes.ERR_Success
                    || reqTask.Result == (int)ProErrorCodes.ERR_GuildFlagShipsBuildingLockAlreadyActived)
                {
                    if (onEnd != null)
                    {
                        onEnd(true);
                    }
                }
                else
                {
                    // onEnd(false) runs before the error tip is shown, so the callback sees the
                    // failure first.
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    TipWindowUITask.ShowTipWindowWithErrorCode(reqTask.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// True only for a destroyed ship whose destroy time is later than the hangar's deploy time
        /// and that this client has not yet marked as read, so a destruction shows once per
        /// deployment. ship is set whenever the index is in range, even when the result is false,
        /// and stays null otherwise.
        /// </summary>
        public static bool IsFlagShipShowDestroyState(IGuildFlagShipHangarDataContainer shipHangar, int index, out IStaticFlagShipDataContainer ship)
        {
            ship = null;
            if (shipHangar == null)
            {
                return false;
            }
            else
            {
                var flagShipList = PlayerCtx.GetLBGuild().GetShipHangarFlagShipInstanceInfoList(
                    shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId);
                if (flagShipList == null)
                {
                    return false;
                }
                if (index < 0 
                    || index >= flagShipList.Count)
                {
                    return false;
                }

                ship = flagShipList[index];

                return ship != null && ship.IsFlagShipDestroyed()
                    && ship.GetReadOnlyShipInstanceInfo().m_shipDestroyedTime > shipHangar.GetReadOnlyBasicInfo().m_deployedTime
                    && !PlayerCtx.GetLBClientCustomData().IsDestoryedGuildFlagShipRead(ship.GetInstanceId());
            }
        }
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The solar systems the guild occupies: their flourish, their buildings and the effects
    /// those buildings give the system, with the checks for deploying, upgrading and recycling a
    /// building (the caller checks the permission).
    /// </summary>
    [Serializable]
    public class GuildCompSolarSystemCtxBase : GuildCompBase, IGuildCompSolarSystemCtxBase
    {
        // The occupied systems, filled from the data container once every component exists.
        protected List<GuildSolarSystemInfo> m_solarSystemCtxList = new List<GuildSolarSystemInfo>();
        // The building effects of each occupied system, worked out when first asked for.
        protected Dictionary<int, GuildBuildingSolarSystemEffectInfo> m_guildBuildingEffectDic = new Dictionary<int, GuildBuildingSolarSystemEffectInfo>();

        public GuildCompSolarSystemCtxBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public override bool PostInitlialize()
        {
            if (!base.PostInitlialize())
            {
                return false;
            }
            m_solarSystemCtxList.Clear();
            m_solarSystemCtxList.AddRange(kfl.GetGuildDataContainer().GetGuildSolarSystemInfoList());
            m_guildBuildingEffectDic.Clear();
            return true;
        }

        public List<GuildSolarSystemInfo> GetOccupiedSolarSystemList()
        {
            return m_solarSystemCtxList;
        }

        /// <summary>
        /// The buildings of an occupied system; null for a system the guild does not hold.
        /// </summary>
        public List<GuildBuildingInfo> GetGuildBuildingInfoList(int solarSystemId)
        {
            GuildSolarSystemInfo info = GetGuildSolarSystemInfo(solarSystemId);
            return info == null ? null : info.m_buildingList;
        }

        public GuildSolarSystemInfo GetGuildSolarSystemInfo(int solarSystemId)
        {
            foreach (GuildSolarSystemInfo info in m_solarSystemCtxList)
            {
                if (info.m_solarSystemId == solarSystemId)
                {
                    return info;
                }
            }
            return null;
        }

        public GuildBuildingInfo GetGuildBuildingInfo(ulong instanceId, bool containsLost)
        {
            foreach (GuildSolarSystemInfo info in m_solarSystemCtxList)
            {
                GuildBuildingInfo building = info.GetGuildBuildingByInstanceId(instanceId, containsLost);
                if (building != null)
                {
                    return building;
                }
            }
            return null;
        }

        public bool IsSolarSystemOccupied(int solarSystemId)
        {
            return GetGuildSolarSystemInfo(solarSystemId) != null;
        }

        /// <summary>
        /// 0 for a system the guild does not hold.
        /// </summary>
        public int GetSolarSystemFlourishValue(int solarSystemId)
        {
            GuildSolarSystemInfo info = GetGuildSolarSystemInfo(solarSystemId);
            return info == null ? 0 : info.m_flourishValue;
        }

        /// <summary>
        /// 0 for a system the guild does not hold.
        /// </summary>
        public int GetFlourishLevel(int solarSystemId)
        {
            GuildSolarSystemInfo info = GetGuildSolarSystemInfo(solarSystemId);
            if (info == null)
            {
                return 0;
            }
            return CommonLogicUtil.GetFlourishLevelByValue(info.m_flourishValue, solarSystemId);
        }

        /// <summary>
        /// The information points the occupied systems bring each day. No config gives an
        /// amount per system, so each system is taken to bring its flourish level (chosen as the
        /// plainest reading: a more flourishing system yields more).
        /// </summary>
        public int CalcDailyIncomeInformationPoint()
        {
            int income = 0;
            foreach (GuildSolarSystemInfo info in m_solarSystemCtxList)
            {
                income += GetFlourishLevel(info.m_solarSystemId);
            }
            return income;
        }

        /// <summary>
        /// Whether the system's sentry works: the guild holds the system and its sentry stands
        /// there in the normal state.
        /// </summary>
        public bool CheckBuildingSentryWorking(int solarSystemId)
        {
            GuildSolarSystemInfo info = GetGuildSolarSystemInfo(solarSystemId);
            if (info == null)
            {
                return false;
            }
            GuildBuildingInfo sentry = info.GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildSentry, false);
            return sentry != null && sentry.m_status == GuildBuildingStatus.Normal;
        }

        /// <summary>
        /// The effects the system's buildings give; null for a system the guild does not hold.
        /// </summary>
        public GuildBuildingSolarSystemEffectInfo GetGuildBuildingSolarSystemEffectInfo(int solarSystemId)
        {
            GuildBuildingSolarSystemEffectInfo effectInfo;
            if (!m_guildBuildingEffectDic.TryGetValue(solarSystemId, out effectInfo))
            {
                ReCalcGuildBuildingSolarSystemEffect(solarSystemId);
                m_guildBuildingEffectDic.TryGetValue(solarSystemId, out effectInfo);
            }
            return effectInfo;
        }

        /// <summary>
        /// Works out again what the system's buildings give, from each working building's level
        /// config: the bufs for player, mining and flag ships, and the guild properties (summed
        /// over the buildings).
        /// </summary>
        public void ReCalcGuildBuildingSolarSystemEffect(int solarSystemId)
        {
            GuildSolarSystemInfo info = GetGuildSolarSystemInfo(solarSystemId);
            if (info == null)
            {
                m_guildBuildingEffectDic.Remove(solarSystemId);
                return;
            }
            GuildBuildingSolarSystemEffectInfo effectInfo = new GuildBuildingSolarSystemEffectInfo();
            foreach (GuildBuildingInfo building in info.m_buildingList)
            {
                // Buildings going up, lost or coming down give nothing.
                if (building.m_status != GuildBuildingStatus.Normal && building.m_status != GuildBuildingStatus.Producing)
                {
                    continue;
                }
                ConfigDataGuildBuildingLevelDetailInfo levelConf = CommonLogicUtil.GetGuildBuildingLevelDetailConf(building.m_buildingType, building.m_level);
                if (levelConf == null)
                {
                    continue;
                }
                foreach (GuildBuildingLevelDetailInfoGuildLogicEffectList effect in levelConf.GuildLogicEffectList)
                {
                    switch (effect.type)
                    {
                        case GuildLogicEffectType.GuildLogicEffectType_SolarSystemShipBuf:
                            effectInfo.m_effectBufListForPlayerShip.Add(effect.P1);
                            break;
                        case GuildLogicEffectType.GuildLogicEffectType_SolarSystemMiningShipBuf:
                            effectInfo.m_effectBufListForMiningShip.Add(effect.P1);
                            break;
                        case GuildLogicEffectType.GuildLogicEffectType_SolarSystemFlagShipBuf:
                            effectInfo.m_effectBufListForFlagShip.Add(effect.P1);
                            break;
                        case GuildLogicEffectType.GuildLogicEffectType_GuildProperties:
                            float value;
                            effectInfo.m_effectGuildPropertiesDic.TryGetValue(effect.P1, out value);
                            effectInfo.m_effectGuildPropertiesDic[effect.P1] = value + effect.P2;
                            break;
                    }
                }
            }
            m_guildBuildingEffectDic[solarSystemId] = effectInfo;
        }

        /// <summary>
        /// Whether a building of the request's type may be deployed (from level 0) or upgraded in
        /// a held system: out of battle, in the normal state, below the top level, with the
        /// system flourishing enough and the deploy item in the guild store. buildingInfo is the
        /// building there now (null when none stands).
        /// </summary>
        public bool CheckGuildBuildingDeployUpgradeWithoutPermission(GuildBuildingDeployUpgradeReq req, out int errCode, out GuildBuildingInfo buildingInfo)
        {
            errCode = 0;
            buildingInfo = null;
            GuildSolarSystemInfo solarSystemInfo = GetGuildSolarSystemInfo(req.SolarSystemId);
            if (solarSystemInfo == null)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError;
                return false;
            }
            GuildBuildingType buildingType = (GuildBuildingType)req.BuildingType;
            buildingInfo = solarSystemInfo.GetGuildBuildingByType(buildingType, false);
            int level = 0;
            if (buildingInfo != null)
            {
                if (buildingInfo.m_battleInstanceId != 0UL)
                {
                    errCode = ErrorCode.ErrCodeGuildBuildingOperateBuildingInBattleError;
                    return false;
                }
                if (buildingInfo.m_status != GuildBuildingStatus.Normal)
                {
                    errCode = ErrorCode.ErrCodeGuildBuildingUpgradeNotInNormalStatus;
                    return false;
                }
                level = buildingInfo.m_level;
            }
            ConfigDataGuildBuildingLevelDetailInfo nextLevelConf = CommonLogicUtil.IsGuildBuildingLevelMax(buildingType, level)
                ? null
                : CommonLogicUtil.GetGuildBuildingLevelDetailConf(buildingType, level + 1);
            if (nextLevelConf == null)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingUpgradeLevelMax;
                return false;
            }
            if (GetFlourishLevel(req.SolarSystemId) < nextLevelConf.SolarSystemFlourishLevel)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingUpgradeFlourishValueError;
                return false;
            }
            if (nextLevelConf.DeployItemId != 0 && kfl.GetCompItemStore().GetItemInfoByItemId(StoreItemType.StoreItemType_Normal, nextLevelConf.DeployItemId) == null)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingUpgradeDeployItemRequiredError;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the building of the request's type in a held system may be recycled: it must
        /// stand there in the normal state, out of battle and not producing.
        /// </summary>
        public bool CheckGuildBuildingRecycleWithoutPermission(GuildBuildingRecycleReq req, out int errCode, out GuildBuildingInfo buildingInfo)
        {
            errCode = 0;
            buildingInfo = null;
            GuildSolarSystemInfo solarSystemInfo = GetGuildSolarSystemInfo(req.SolarSystemId);
            if (solarSystemInfo == null)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingOperationSolarSystemNotFindError;
                return false;
            }
            buildingInfo = solarSystemInfo.GetGuildBuildingByType((GuildBuildingType)req.BuildingType, false);
            if (buildingInfo == null)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingRecycleStatusError;
                return false;
            }
            if (buildingInfo.m_battleInstanceId != 0UL)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingOperateBuildingInBattleError;
                return false;
            }
            if (buildingInfo.m_status == GuildBuildingStatus.Producing)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingRecycleBuildingInProducingError;
                return false;
            }
            if (buildingInfo.m_status != GuildBuildingStatus.Normal)
            {
                errCode = ErrorCode.ErrCodeGuildBuildingRecycleStatusError;
                return false;
            }
            return true;
        }
    }
}

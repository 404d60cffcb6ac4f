/*
 * Gives the player logic layer a view of the player's guild. It reads guild id, alliance, basic
 * info, fleet settings and sentry probe time from the guild data container taken from the player
 * context. It also runs pre-checks for creating a guild, renaming it, setting its logo or setting
 * its base solar system, each reporting an ErrorCodes value. Initialize must run first, since
 * every member except the three sentry scene members relies on the context and container it
 * stores. Derived classes supply the player's job list, which the permission check passes to
 * GuildMemberBase.HasPermission. Sentry scene data arrives as protocol messages and is rebuilt
 * into a local list that the lookups read.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 公会玩法相关的逻辑
    /// </summary>
    public abstract class LogicBlockGuildBase
    {
        /// <summary>
        /// Set by Initialize and null until then, as is the guild container below.
        /// </summary>
        protected ILBPlayerContext m_playerCtx;
        protected IGuildDataContainerForPlayerCtx m_guildPlayerDC;
        /// <summary>
        /// Filled only by RefreshGuildSentrySceneCache. The same list instance lives as long as the
        /// object and is emptied in place on each refresh.
        /// </summary>
        protected readonly List<GuildSentryInterestScene> m_guildSentryInterestSceneList;

        protected LogicBlockGuildBase()
        {
            m_guildSentryInterestSceneList = new List<GuildSentryInterestScene>();
        }

        /// <summary>
        /// Stores the context and pulls the guild data container from it. It always returns true;
        /// derived overrides can add their own setup.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_guildPlayerDC = lbPlayerCtx.GetPlayerGuildDC();

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: already in a guild, then level,
        /// then trade money, then location. For example, a player with guild id 0 and enough level
        /// and money who is not in a space station gets Guild_NotInBaseStation. errCode stays 0 on
        /// success.
        /// </summary>
        public bool CheckGuildCreate(out int errCode)
        {
            errCode = 0;
            if (GetGuildId() != 0)
            {
                errCode = (int)ErrorCodes.Guild_AlreadyJoinedGuild;
                return false;
            }

            // A level equal to the configured construction level passes; only a strictly lower
            // level fails.
            if (m_playerCtx.GetLBCharacter().GetLevel() < ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConst.ID_GUILD_CONSTRUCTION_LV).Value)
            {
                errCode = (int)ErrorCodes.Guild_LevelNotEnough;
                return false;
            }

            // The config value is cast to ulong to compare with trade money, and holding exactly
            // the cost passes.
            if (m_playerCtx.GetLBCharacter().GetTradeMoney() < (ulong)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConst.ID_GUILD_CONSTRUCTION_COST).Value)
            {
                errCode = (int)ErrorCodes.Guild_ExpNotEnough;
                return false;
            }

            bool isInSpaceStation = m_playerCtx.GetLBStationContext().IsInSpaceStation();
            if (!isInSpaceStation)
            {
                errCode = (int)ErrorCodes.Guild_NotInBaseStation;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other checks, this one returns the code directly. It returns OK when the
        /// player is in a guild and holds at least the configured rename cost in real money.
        /// </summary>
        public int CheckGuildChangeNameAndCode()
        {
            if (GetGuildId() == 0)
            {
                return (int)ErrorCodes.Guild_GuildNotFound;
            }

            if (m_playerCtx.GetLBCharacter().GetRealMoney() < (ulong)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConst.ID_GUILD_RENAME_COST).Value)
            {
                return (int)ErrorCodes.Guild_GDCostNotEnough;
            }
            return (int)ErrorCodes.OK;
        }

        /// <summary>
        /// Only guild membership is required here; no cost or permission is checked.
        /// </summary>
        public bool CheckBaseSolarSystemSetReq(out int errCode)
        {
            errCode = 0;
            if (GetGuildId() == 0)
            {
                errCode = (int)ErrorCodes.Guild_GuildNotFound;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks membership first, then real money against the logo cost; equal money passes.
        /// </summary>
        public bool CheckGuildLogoSet(out int errCode)
        {
            errCode = 0;
            if (GetGuildId() == 0)
            {
                errCode = (int)ErrorCodes.Guild_GuildNotFound;
                return false;
            }
            if (m_playerCtx.GetLBCharacter().GetRealMoney() < (ulong)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConst.ID_GUILD_LOGO_SET_COST).Value)
            {
                errCode = (int)ErrorCodes.Guild_GDCostNotEnough;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Zero means the player is in no guild, and every check in this class treats it that way.
        /// </summary>
        public uint GetGuildId()
        {
            return m_guildPlayerDC.GetGuildId();
        }

        public uint GetAllianceId()
        {
            return m_guildPlayerDC.GetAllianceId();
        }

        public string GetAllianceName()
        {
            return m_guildPlayerDC.GetAllianceName();
        }

        public ulong GetGuildFleetId()
        {
            return m_guildPlayerDC.GetGuildFleetId();
        }

        public bool GetSelfFlagShipInfo(out int hangarSolarSystemId)
        {
            return m_guildPlayerDC.GetSelfFlagShipInfo(out hangarSolarSystemId);
        }

        /// <summary>
        /// These accessors read fields from the container's basic info record on every call;
        /// nothing is cached here.
        /// </summary>
        public string GetGuildName()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_name;
        }

        public string GetGuildCodeName()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_codeName;
        }

        public GuildLogoInfo GetGuildLogo()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_logoInfo;
        }

        public DateTime GetDismissEndTime()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_dismissEndTime;
        }

        public DateTime GetLeaderTransferEndTime()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_leaderTransferEndTime;
        }

        public string GetLeaderTransferTargetUserId()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_leaderTransferTargetUserId;
        }

        public int GetBaseSolarSystem()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_baseSolarSystem;
        }

        public int GetBaseSpaceStation()
        {
            return m_guildPlayerDC.GetGuildBasicInfo().m_baseStation;
        }

        /// <summary>
        /// Supplied by derived classes; the returned jobs decide CheckGuildPermission.
        /// </summary>
        public abstract List<GuildJobType> GetGuildJob();

        /// <summary>
        /// Not being in a guild returns false at once, without looking at jobs.
        /// </summary>
        public bool CheckGuildPermission(GuildPermission permission)
        {
            if (GetGuildId() == 0)
            {
                return false;
            }
            return GuildMemberBase.HasPermission(this.GetGuildJob(), permission);
        }

        /// <summary>
        /// errCode is set only when the stored available time is strictly later than server time.
        /// At exactly the available time the probe counts as usable and errCode stays 0.
        /// </summary>
        public void CheckGuildSentryProbeAvailableTime(out int errCode)
        {
            errCode = 0;
            if (m_guildPlayerDC.GetGuildSentryProbeAvailableTime() > m_playerCtx.GetCurrServerTime())
            {
                errCode = (int)ErrorCodes.GuildSentry_CannotUseProbe;
            }
        }

        public void UpdateGuildSentryProbeAvailableTime(DateTime availableTime)
        {
            m_guildPlayerDC.UpdateGuildSentryProbeAvailableTime(availableTime);
        }

        public DateTime GetGuildSentryProbeAvailableTime()
        {
            return m_guildPlayerDC.GetGuildSentryProbeAvailableTime();
        }

        /// <summary>
        /// Returns the cached list itself, so callers holding it see later refreshes.
        /// </summary>
        public List<GuildSentryInterestScene> GetGuildSentryInterestScene()
        {
            return m_guildSentryInterestSceneList;
        }

        /// <summary>
        /// Linear scan on instanceId; the first match wins, and null is returned when none matches.
        /// </summary>
        public GuildSentryInterestScene GetGuildSentryInterestSceneByInsId(ulong insId)
        {
            foreach (var info in m_guildSentryInterestSceneList)
            {
                if (info.instanceId == insId)
                {
                    return info;
                }
            }
            return null;
        }

        public GuildFleetPersonalSetting GetGuildFleetSetting()
        {
            return m_guildPlayerDC.GetGuildFleetSetting();
        }

        public void UpdateGuildFleetSetting(GuildFleetPersonalSetting settingFlag)
        {
            m_guildPlayerDC.UpdateGuildFleetSetting(settingFlag);
        }

        /// <summary>
        /// Clears and rebuilds the cache from the protocol list, so an empty input leaves an empty
        /// cache. Each scene copies its fields, converts the location vector and building type,
        /// then fills its target list and ship type counts.
        /// </summary>
        public void RefreshGuildSentrySceneCache(List<ProGuildSentrySceneInfo> guildSentrySceneInfoList)
        {
            m_guildSentryInterestSceneList.Clear();
            foreach (var interest in guildSentrySceneInfoList)
            {
                GuildSentryInterestScene guildSentryInterestScene = new GuildSentryInterestScene()
                {
                    sceneInstanceId = interest.SceneInstanceId,
                    sceneConfigId = interest.SceneConfigId,
                    totalThreatValue = interest.TotalThreatValue,
                    shipCount = interest.ShipCount,
                    trackingDeviationDistance = interest.TrackingDeviationDistance,
                    questId = interest.QuestId,
                    signalId = interest.SignalId,
                    buildingType = (GuildBuildingType)interest.BuildingType,
                    location = CommonLogicUtil.Convert2MathLibVector(interest.Location),
                };

                foreach (var playerInfo in interest.GuildSentryPlayerInfoList)
                {
                    GuildSentryInterestTargetInfo targetInfo = new GuildSentryInterestTargetInfo()
                    {
                        m_playerUserId = playerInfo.GameUserid,
                        m_threatValue = playerInfo.ThreatValue,
                        m_shipId = playerInfo.ShipId,
                    };

                    guildSentryInterestScene.m_targetList.Add(targetInfo);
                }

                foreach (var shipTypeInfo in interest.ShipTypeList)
                {
                    // Dictionary Add throws if one scene lists the same ship type twice, so each
                    // ship type may appear at most once per scene.
                    guildSentryInterestScene.m_shipTypeDict.Add((ShipType)shipTypeInfo.ShipType, shipTypeInfo.ShipCount);
                }

                m_guildSentryInterestSceneList.Add(guildSentryInterestScene);
            }
        }
    }
}

/*
 * Guild data as seen from one player's context: the guild's basic info and alliance, plus the
 * player's own member record, jobs, fleet id, fleet settings, flag ship hangar system and sentry
 * probe time.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildDataContainerForPlayerCtx
    {
        GuildBasicInfo GetGuildBasicInfo();

        UInt32 GetGuildId();

        UInt32 GetAllianceId();
        string GetAllianceName();

        /// <summary>
        /// Settings are GuildFleetPersonalSetting flags, so several refusals combine in one value,
        /// e.g. RefuseJumping|RefuseFormation is 5.
        /// </summary>
        void UpdateGuildFleetSetting(GuildFleetPersonalSetting settingFlag);

        void UpdateGuildBasicInfo(GuildBasicInfo info);

        void UpdateGuildLogoInfo(GuildLogoInfo logo);

        void UpdateName(string name);

        //公会团队简称
        void UpdateCodeName(string codeName);

        void UpdateGuildBasicInfo(Int32 baseSolarSystem, int baseStation);

        void UpdateSelfMemberJob(List<GuildJobType> jobs);

        void UpdateSelfFleetId(UInt64 fleetId);

        UInt64 GetGuildFleetId();

        void UpdateSelfFlagShipInfo(Int32 hangarSolarSystemId);

        /// <summary>
        /// Returns a bool with the hangar solar system id as an out parameter, assigned on every
        /// return path.
        /// </summary>
        bool GetSelfFlagShipInfo(out Int32 hangarSolarSystemId);

        GuildMemberBasicInfo GetSelfMemberBasicInfo();

        void UpdateSelfMemberBasicInfo(GuildMemberBasicInfo info);

        GuildMemberDynamicInfo GetSelfMemberDynamicInfo();

        void UpdateSelfMemberDynamicInfo(GuildMemberDynamicInfo info);

        void UpdateGuildSentryProbeAvailableTime(DateTime availableTime);

        DateTime GetGuildSentryProbeAvailableTime();

        GuildFleetPersonalSetting GetGuildFleetSetting();
    }
}

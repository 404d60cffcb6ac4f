/*
 * Guild basic data writes: one read of GuildBasicInfo and the guild id, then updates grouped by
 * overload for settings, texts, base location, dismiss time and alliance membership, plus leader
 * and transfer changes.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildBasicDataContainer
    {
        GuildBasicInfo GetGuildBasicInfo();

        UInt32 GetGuildId();

        void UpdateGuildBasicInfo(GuildAllianceLanguageType languageType, GuildJoinPolicy policy);

        /// <summary>
        /// Reinforcement end time is set as separate hour and minute ints.
        /// </summary>
        void UpdateGuildBattleSetting(int reinforcementEndHour, int reinforcementEndMinuts);

        void UpdateGuildLogoInfo(GuildLogoInfo logo);

        void UpdateName(string name);

        //公会团队简称
        void UpdateCodeName(string codeName);

        void UpdateGuildBasicInfo(string guildManifesto, string announcement, string walletAnnouncement);

        void UpdateGuildBasicInfo(Int32 baseSolarSystem, int baseStation);

        /// <summary>
        /// The single DateTime overload carries the dismiss end time.
        /// </summary>
        void UpdateGuildBasicInfo(DateTime dismissEnTime);

        void UpdateGuildBasicInfo(UInt32 allianceId, string allianceName, AllianceLogoInfo allianceLogo);

        void UpdateGuildLeaderTransferEndTime(DateTime leaderTransferEndTime, string transferTargetUserId);

        void UpdateGuildLeader(string leaderUserId);
    }
}

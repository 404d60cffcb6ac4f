/*
 * Declares member list storage with add, remove and per-field updates. Each update takes the
 * GuildMemberInfo object, as returned by GetMemberInfo, rather than a user id. RemoveMember also
 * records the time at which the removed user's rejoin cooldown ends.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildMemberListDataContainer
    {
        GuildMemberListInfo GetMemberListInfo();
        void RemoveMember(string gameUserId, System.DateTime reJoinCDEndTime);
        void AddMember(GuildMemberInfo info);
        GuildMemberInfo GetMemberInfo(string gameUserId);
        void UpdateMemberJobInfo(GuildMemberInfo readOnlyInfo, GuildJobType job, bool isAppoint);

        /// <summary>
        /// One overload updates total contribution, donation and this week's contribution together;
        /// the other updates only this week's information points.
        /// </summary>
        void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, Int64 contribute, Int64 donateValue,
                                     Int64 contirbuteCurrWeek);

        void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, Int64 informationPointCurrWeek);
        void UpdateMemberRuntimeInfo(GuildMemberInfo readOnlyInfo, GuildMemberRuntimeInfo runtimeInfo);
        void UpdateMemberGuildFleetId(GuildMemberInfo readOnlyInfo, ulong fleetId);
    }
}

/*
 * Declares storage for a guild's fleets keyed by 64-bit fleet instance id, covering the fleet list
 * and count, each fleet's name, formation and manual-join setting, its members, member positions
 * and substitute order numbers. Basic info and the member list are versioned separately. Members
 * inside a fleet are addressed by game user id.
 */
using System;
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildFleetDataContainer
    {
        GuildFleetListInfo GetGuildFleetlist();
        int GetGuildFleetCount();
        GuildFleetInfo GetGuildFleetById(UInt64 fleetInsId);
        /// <summary>
        /// Returns a bool and writes two separate uint versions, one for basic info and one for the
        /// member list; being out parameters, both are assigned on every return.
        /// </summary>
        bool GetGuildFleetDataVersion(UInt64 fleetInsId, out uint basicInfoVersion, out uint memberListVersion);

        GuildFleetMemberInfo GetGuildFleetMemberInfo(UInt64 fleetInsId, string gameUserId);

        /// <summary>
        /// Returns the current fleet sequence counter as an int.
        /// </summary>
        int GetCurrGuildFleetSeqId();
        void AddGuildFleetInfo(GuildFleetInfo fleetInfo);
        void RemoveGuildFleetInfo(UInt64 fleetInsId);

        /// <summary>
        /// Sets name, formation and manual-join flag in one call; the three methods below change
        /// each of them on its own.
        /// </summary>
        void UpdateGuildFleetBasicInfo(UInt64 fleetInsId, string fleetName, int formationConfId,
                                       bool allowToJoinFleetManual);

        void UpdateGuildFleetName(UInt64 fleetInsId, string newName);
        void UpdateGuildFleetFormation(UInt64 fleetInsId, int formationConfId);
        void UpdateGuildFleetAllowToJoinFleetManual(UInt64 fleetInsId, bool allowToJoinFleetManual);
        void UpdateGuildFleetMemberInfo(UInt64 fleetInsId, GuildFleetMemberInfo memberInfo);
        /// <summary>
        /// Takes a whole member list for the fleet in one call, unlike the single-member add,
        /// update and remove methods.
        /// </summary>
        void UpdateGuildFleetMemberListInfo(UInt64 fleetInsId, List<GuildFleetMemberInfo> memberList);

        /// <summary>
        /// Positions are added and removed one FleetPosition at a time per member, while the clear
        /// call takes no position at all.
        /// </summary>
        void AddGuildFleetMemberPosition(UInt64 fleetInsId, string gameUserId, FleetPosition position);

        void RemoveGuildFleetMemberPosition(UInt64 fleetInsId, string gameUserId, FleetPosition position);

        void ClearGuildFleetMemberPosition(UInt64 fleetInsId, string gameUserId);

        /// <summary>
        /// Navigator and fire controller substitute order numbers are set through separate calls,
        /// each as an int per member.
        /// </summary>
        void UpdateGuildFleetMemberNavigatorSubstituteSeq(UInt64 fleetInsId, string gameUserId, int seq);

        void UpdateGuildFleetMemberFireControllerSubstituteSeq(UInt64 fleetInsId, string gameUserId, int seq);
        void AddGuildFleetMemberInfo(UInt64 fleetInsId, GuildFleetMemberInfo memberInfo);
        void RemoveGuildFleetMemberInfo(UInt64 fleetInsId, string gameUserId);
        void SetFormationActive(UInt64 fleetInsId, bool isActive);
    }
}

/*
 * Declares a ship's guild fleet membership: read and update its fleet id and read a formation
 * version, start fleet-wide jumps or stargate use, check auto-lock and personal setting flags, and
 * receive other players entering or leaving.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ILogicBlockShipCompSolarSystemGuildFleet
    {
        ulong GetGuildFleetId();
        void UpdateSelfGuildFleet(ulong fleetId);
        uint GetFormationVersion();
        /// <summary>
        /// Both fleet starts return bool and also output the affected member list and an int error
        /// code.
        /// </summary>
        bool StartFleetMembersJumping(ulong fleetId, SimSolarSystemNs.SimSpaceShip.MoveCmd moveCmd, out List<string> memberList, out int errCode);
        bool StartFleetMembersUseStargate(ulong fleetId, SimSolarSystemNs.SimSpaceShip.MoveCmd moveCmd, out List<string> memberList, out int errCode);

        bool IsShipAIAutoLockTargetDisableByGuildFleet();
        bool IsPlayerShipBelowToGuildFleet(string gameUserId);
        void OnOtherPlayerEnterFleet(ILBSpaceTarget target);
        void OnOtherPlayerLeaveFleet(ILBSpaceTarget target);
        bool CheckGuildFleetMemberSettingFlag(GuildFleetPersonalSetting flag);
    }
}

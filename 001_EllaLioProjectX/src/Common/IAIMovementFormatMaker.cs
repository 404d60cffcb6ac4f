/*
 * Formation maker: joining returns a member's position, leaving returns a bool, and the leader is
 * reported by object id.
 */
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface IAIMovementFormatMaker
    {
        Vector3D JoinFormation(IFormationMember member);
        bool LeaveFormation(IFormationMember member);
        Vector3D GetFormationPosForMember(IFormationMember member);
        UInt32 GetFormationMakerLeaderObjId();
    }
}

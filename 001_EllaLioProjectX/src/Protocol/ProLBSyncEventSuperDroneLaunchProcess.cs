/*
 * Carries a super drone launch as a list of drone launch records plus a list of target object ids,
 * both starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventSuperDroneLaunchProcess
    {
        [ProtoMember(1)]
        public List<ProLBSpaceProcessDroneLaunchInfo> DroneFighterLaunchList { get; set; } = new List<ProLBSpaceProcessDroneLaunchInfo>();

        [ProtoMember(2)]
        public List<uint> TargetObjectIdList { get; set; } = new List<uint>();
    }
}

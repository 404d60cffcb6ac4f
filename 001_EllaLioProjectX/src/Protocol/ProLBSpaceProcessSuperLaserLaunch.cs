/*
 * Carries a super-laser launch: a charge list, the final critical rate, extra target ids, instance
 * id, start time, the end times T1EndTime to T3EndTime and a per-unit launch list. Unlike in the
 * drone launch message, CriticalRateFinal here is a double rather than an int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessSuperLaserLaunch
    {
        [ProtoMember(1)]
        public List<uint> ChargeList { get; set; } = new List<uint>();

        [ProtoMember(2)]
        public double CriticalRateFinal { get; set; }

        [ProtoMember(3)]
        public List<uint> ExtraTargetObjIdList { get; set; } = new List<uint>();

        [ProtoMember(4)]
        public uint InstanceId { get; set; }

        [ProtoMember(5)]
        public uint StartTime { get; set; }

        [ProtoMember(6)]
        public uint T1EndTime { get; set; }

        [ProtoMember(7)]
        public uint T2EndTime { get; set; }

        [ProtoMember(8)]
        public uint T3EndTime { get; set; }

        [ProtoMember(9)]
        public List<ProLBProcessSingleUnitLaunchInfo> UnitLaunchList { get; set; } = new List<ProLBProcessSingleUnitLaunchInfo>();
    }
}

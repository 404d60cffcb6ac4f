/*
 * One laser firing process: InstanceId and StartTime, energy and fuel costs, the final critical
 * rate as a double, charge values and per-unit launch entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSpaceProcessLaserLaunch
    {
        [ProtoMember(1)]
        public List<uint> ChargeList { get; set; } = new List<uint>();

        [ProtoMember(2)]
        public int CostEnergy { get; set; }

        [ProtoMember(3)]
        public int CostFuel { get; set; }

        [ProtoMember(4)]
        public double CriticalRateFinal { get; set; }

        [ProtoMember(5)]
        public uint InstanceId { get; set; }

        [ProtoMember(6)]
        public uint StartTime { get; set; }

        /// <summary>
        /// T1EndTime, T2EndTime and T3EndTime are three separate 32-bit end times; this type
        /// enforces no order among them or against StartTime.
        /// </summary>
        [ProtoMember(7)]
        public uint T1EndTime { get; set; }

        [ProtoMember(8)]
        public uint T2EndTime { get; set; }

        [ProtoMember(9)]
        public uint T3EndTime { get; set; }

        [ProtoMember(10)]
        public List<ProLBProcessSingleUnitLaunchInfo> UnitLaunchList { get; set; } = new List<ProLBProcessSingleUnitLaunchInfo>();
    }
}

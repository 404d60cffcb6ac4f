/*
 * Describes one drone launch. It is used by the defender, fighter and sniper drone sync events and
 * by the super drone list. It holds the timings, energy and fuel costs, final hit and critical
 * rates, a charge list and a per-unit launch list of ProLBProcessSingleUnitLaunchInfo entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessDroneLaunchInfo
    {
        [ProtoMember(1)]
        public int AllUnitFireTime { get; set; }

        [ProtoMember(2)]
        public int CD4DroneNextAttack { get; set; }

        [ProtoMember(3)]
        public int CD4NextDroneAttack { get; set; }

        /// <summary>
        /// Both lists start empty after construction, so readers can iterate without a null check;
        /// protobuf-net adds decoded entries to the existing list.
        /// </summary>
        [ProtoMember(4)]
        public List<uint> ChargeList { get; set; } = new List<uint>();

        [ProtoMember(5)]
        public int CostEnergy { get; set; }

        [ProtoMember(6)]
        public int CostFuel { get; set; }

        [ProtoMember(7)]
        public int CriticalRateFinal { get; set; }

        [ProtoMember(8)]
        public int FightTime { get; set; }

        [ProtoMember(9)]
        public int FlyTime { get; set; }

        [ProtoMember(10)]
        public int FormupTime { get; set; }

        [ProtoMember(11)]
        public int HitRateFinal { get; set; }

        [ProtoMember(12)]
        public uint InstanceId { get; set; }

        [ProtoMember(13)]
        public uint StartTime { get; set; }

        [ProtoMember(14)]
        public List<ProLBProcessSingleUnitLaunchInfo> UnitLaunchList { get; set; } = new List<ProLBProcessSingleUnitLaunchInfo>();
    }
}

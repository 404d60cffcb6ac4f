/*
 * Carries a channelled equipment launch: charge time, instance id, start time, the energy cost at
 * launch and per loop, and the uint LoopCD and loop count.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSpaceProcessEquipChannelLaunch
    {
        [ProtoMember(1)]
        public int ChargeTime { get; set; }

        [ProtoMember(2)]
        public uint InstanceId { get; set; }

        [ProtoMember(3)]
        public int LaunchCostEnergy { get; set; }

        [ProtoMember(4)]
        public uint LoopCD { get; set; }

        [ProtoMember(5)]
        public int LoopCostEnergy { get; set; }

        [ProtoMember(6)]
        public uint LoopCount { get; set; }

        [ProtoMember(7)]
        public uint StartTime { get; set; }
    }
}

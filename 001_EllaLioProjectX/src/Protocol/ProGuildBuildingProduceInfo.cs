/*
 * Holds ProduceStartTime and ProduceEndTime as longs, with ProduceSpeedUpTime stored as a double
 * rather than a long.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBuildingProduceInfo
    {
        [ProtoMember(1)]
        public long ProduceEndTime { get; set; }

        [ProtoMember(2)]
        public double ProduceSpeedUpTime { get; set; }

        [ProtoMember(3)]
        public long ProduceStartTime { get; set; }
    }
}

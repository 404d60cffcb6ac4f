using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarFieldSolarSystemInfectInfoAck
    {
        [ProtoMember(1)]
        public long SelfHealingTime { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }
    }
}

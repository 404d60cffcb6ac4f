/*
 * Protobuf-net reply for one solar system with a 64-bit self healing time, an int progress value
 * and a bool flag.
 */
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

        [ProtoMember(3)]
        public bool FinalBattleOpen { get; set; }

        [ProtoMember(4)]
        public int Progress { get; set; }
    }
}

using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSignalInfo
    {
        [ProtoMember(1)]
        public int ConfId { get; set; }

        [ProtoMember(2)]
        public long ExpiryTime { get; set; }

        [ProtoMember(3)]
        public int InstanceId { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }

        [ProtoMember(6)]
        public int Type { get; set; }
    }
}

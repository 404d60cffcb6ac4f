using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDelegateMissionInvadeEventInfo
    {
        [ProtoMember(1)]
        public int EventType { get; set; }

        [ProtoMember(2)]
        public ProPlayerSimpleInfo KillerPlayerInfo { get; set; }

        [ProtoMember(3)]
        public ProPlayerSimpleInfo RelativePlayer { get; set; }

        [ProtoMember(4)]
        public long Time { get; set; }
    }
}

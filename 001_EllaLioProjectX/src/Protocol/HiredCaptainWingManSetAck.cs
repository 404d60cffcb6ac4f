/*
 * Protobuf-net contract with a captain instance id, source and destination int indexes and a
 * result code, tagged in alphabetical order.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainWingManSetAck
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int DestIndex { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int SrcIndex { get; set; }
    }
}

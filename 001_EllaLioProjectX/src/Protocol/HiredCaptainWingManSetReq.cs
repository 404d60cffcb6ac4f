/*
 * Protobuf-net contract giving a captain instance id with source and destination indexes, each as
 * its own field.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainWingManSetReq
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int DestIndex { get; set; }

        [ProtoMember(3)]
        public int SrcIndex { get; set; }
    }
}

/*
 * Protobuf-net contract with a captain's ulong instance id, an item id and count, the experience
 * added and a result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainAddExpByItemAck
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int ExpAdd { get; set; }

        [ProtoMember(3)]
        public int ItemCount { get; set; }

        [ProtoMember(4)]
        public int ItemId { get; set; }

        [ProtoMember(5)]
        public int Result { get; set; }
    }
}

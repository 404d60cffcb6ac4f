/*
 * Protobuf message with Result at tag 2 and an IsResuming flag at tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class WorldEnterAck
    {
        [ProtoMember(1)]
        public bool IsResuming { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}

/*
 * Protobuf-net message holding only an int Result under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerUserInfoOpenAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}

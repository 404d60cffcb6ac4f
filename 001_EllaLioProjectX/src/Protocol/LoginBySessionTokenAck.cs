/*
 * Protobuf-net contract holding only an int result code as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LoginBySessionTokenAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}

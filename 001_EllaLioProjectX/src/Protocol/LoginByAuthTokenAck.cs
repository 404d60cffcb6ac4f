/*
 * Protobuf-net contract with a result code, a NeedRedirect flag and a session token string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LoginByAuthTokenAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public bool NeedRedirect { get; set; }

        [ProtoMember(3)]
        public string SessionToken { get; set; }
    }
}

/*
 * Protobuf-net contract with session token, client version and localization strings plus login and
 * born channel ids; it has no device id or server domain field.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LoginBySessionTokenReq
    {
        [ProtoMember(1)]
        public string SessionToken { get; set; }

        [ProtoMember(2)]
        public string ClientVersion { get; set; }

        [ProtoMember(3)]
        public string Localization { get; set; }

        [ProtoMember(4)]
        public int LoginChannelId { get; set; }

        [ProtoMember(5)]
        public int BornChannelId { get; set; }
    }
}

/*
 * Protobuf-net contract with an auth token, a client version, a device id, a localization, login
 * and born channel ids, and a server domain; its string fields stay null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class LoginByAuthTokenReq
    {
        [ProtoMember(1)]
        public string AuthToken { get; set; }

        [ProtoMember(2)]
        public string ClientVersion { get; set; }

        [ProtoMember(3)]
        public string ClientDeviceId { get; set; }

        [ProtoMember(4)]
        public string Localization { get; set; }

        [ProtoMember(5)]
        public int LoginChannelId { get; set; }

        [ProtoMember(6)]
        public int BornChannelId { get; set; }

        [ProtoMember(7)]
        public string ServerDomain { get; set; }
    }
}

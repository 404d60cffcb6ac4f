/*
 * Carries the client's language type, OS type and push token string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ClientSystemPushInfoSyncNtf
    {
        [ProtoMember(1)]
        public int ClientLanguageType { get; set; }

        [ProtoMember(2)]
        public int ClientOSType { get; set; }

        [ProtoMember(3)]
        public string ClientPushToken { get; set; }
    }
}

/*
 * Protobuf-net message whose single field, tag 1, is a wallet announcement string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildWalletAnnouncementSetReq
    {
        [ProtoMember(1)]
        public string WalletAnnouncement { get; set; }
    }
}

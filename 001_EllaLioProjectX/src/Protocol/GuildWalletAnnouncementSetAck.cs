/*
 * Protobuf-net message returning an int result and an announcement string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildWalletAnnouncementSetAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public string Announcement { get; set; }
    }
}

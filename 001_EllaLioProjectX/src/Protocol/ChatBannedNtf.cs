/*
 * Holds a 64-bit BannedTime value and a ban reason string.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatBannedNtf
    {
        [ProtoMember(1)]
        public long BannedTime { get; set; }

        [ProtoMember(2)]
        public string BanReason { get; set; }
    }
}

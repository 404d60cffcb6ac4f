/*
 * Protobuf notification with the same four fields and tag numbers as the change request,
 * Announcement, JoinPllicy, LanguageType and Manifesto, without a result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildChangeBasicInfoNtf
    {
        [ProtoMember(1)]
        public string Announcement { get; set; }

        [ProtoMember(2)]
        public int JoinPllicy { get; set; }

        [ProtoMember(3)]
        public int LanguageType { get; set; }

        [ProtoMember(4)]
        public string Manifesto { get; set; }
    }
}

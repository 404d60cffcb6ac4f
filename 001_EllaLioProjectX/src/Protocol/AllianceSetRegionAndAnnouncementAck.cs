/*
 * Carries a Result code with the language type and announcement text, whose tags 2 and 3 match the
 * request's.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSetRegionAndAnnouncementAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int LanguageType { get; set; }

        [ProtoMember(3)]
        public string Announcement { get; set; }
    }
}

/*
 * Names an alliance by unsigned id and carries a language type and announcement text for
 * protobuf-net serialization.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSetRegionAndAnnouncementReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public int LanguageType { get; set; }

        [ProtoMember(3)]
        public string Announcement { get; set; }
    }
}

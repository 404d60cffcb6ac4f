/*
 * Protobuf message with two uint ids, AllianceId then GuildId, as fields 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceMemberRemoveReq
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public uint GuildId { get; set; }
    }
}

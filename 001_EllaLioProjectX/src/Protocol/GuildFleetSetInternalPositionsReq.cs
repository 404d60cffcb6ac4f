/*
 * Protobuf request with a fleet id and one member basic info record, sent as MemberPositionInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetSetInternalPositionsReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public ProGuildFleetMemberBasicInfo MemberPositionInfo { get; set; }
    }
}

/*
 * Protobuf request sending a fleet id with two unsigned version numbers, one for basic info and
 * one for the member list.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetDetailInfoReq
    {
        [ProtoMember(1)]
        public uint BasicInfoVersion { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }

        [ProtoMember(3)]
        public uint MemberListVersion { get; set; }
    }
}

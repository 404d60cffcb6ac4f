/*
 * Protobuf-net message with a uint AllianceId, long CreateTime and ExpireTime, a ulong InstanceId
 * and a uint InviteeGuildId at tags 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceInviteInfo
    {
        [ProtoMember(1)]
        public uint AllianceId { get; set; }

        [ProtoMember(2)]
        public long CreateTime { get; set; }

        [ProtoMember(3)]
        public long ExpireTime { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        [ProtoMember(5)]
        public uint InviteeGuildId { get; set; }
    }
}

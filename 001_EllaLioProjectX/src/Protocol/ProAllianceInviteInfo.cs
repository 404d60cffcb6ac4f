using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProAllianceInviteInfo
    {
        [ProtoMember(1)]
        public int AllianceId { get; set; }

        [ProtoMember(2)]
        public long CreateTime { get; set; }

        [ProtoMember(3)]
        public long ExpireTime { get; set; }

        [ProtoMember(4)]
        public int InstanceId { get; set; }

        [ProtoMember(5)]
        public int InviteeGuildId { get; set; }
    }
}

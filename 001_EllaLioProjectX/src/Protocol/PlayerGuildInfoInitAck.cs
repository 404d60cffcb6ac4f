using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerGuildInfoInitAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
        [ProtoMember(2)]
        public ProGuildDynamicInfo DynamicInfo { get; set; }
        [ProtoMember(3)]
        public ProGuildMemberDynamicInfo SelfDynamicInfo { get; set; }
        // The details of the player's own fleet, null when he is in none.
        [ProtoMember(4)]
        public GuildFleetDetailInfoAck SelfFleetInfo { get; set; }
    }
}

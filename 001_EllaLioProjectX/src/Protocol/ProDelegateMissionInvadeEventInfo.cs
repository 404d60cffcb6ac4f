/*
 * Records one event inside an invasion: an int EventType and a long Time. The killer and the
 * related party are each given both as a player and as an NPC captain, and any of these four may
 * be null.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDelegateMissionInvadeEventInfo
    {
        [ProtoMember(1)]
        public int EventType { get; set; }

        [ProtoMember(2)]
        public ProPlayerSimpleInfo KillerPlayerInfo { get; set; }

        [ProtoMember(3)]
        public ProPlayerSimpleInfo RelativePlayer { get; set; }

        [ProtoMember(4)]
        public long Time { get; set; }

        [ProtoMember(5)]
        public ProNpcCaptainSimpleInfo KillerCaptainInfo { get; set; }

        [ProtoMember(6)]
        public ProNpcCaptainSimpleInfo RelativeCaptain { get; set; }
    }
}

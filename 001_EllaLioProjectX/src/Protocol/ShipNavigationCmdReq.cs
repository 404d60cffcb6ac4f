/*
 * Protobuf-net navigation request. It holds a destination type code plus every id a destination
 * might need: solar system, target instance, quest, scene, and team or guild member.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// DestType is a NavigationNodeType; which of the other ids count depends on it.
    /// </summary>
    [ProtoContract]
    public class ShipNavigationCmdReq
    {
        [ProtoMember(1)]
        public int DestType { get; set; }

        [ProtoMember(2)]
        public int DestSolarSystemId { get; set; }

        [ProtoMember(3)]
        public int DestId { get; set; }

        [ProtoMember(4)]
        public ulong TargetInstanceId { get; set; }

        [ProtoMember(5)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(6)]
        public uint GlobalSceneInstanceId { get; set; }

        /// <summary>
        /// Member ids travel as strings, unlike the numeric ids above, and stay null when not sent.
        /// </summary>
        [ProtoMember(7)]
        public string TeamMemberGameUserId { get; set; }

        [ProtoMember(8)]
        public string GuildMemberGameUserId { get; set; }
    }
}

/*
 * Protobuf message with one player's state keyed by PlayerGameUserId: level, solar system,
 * location, whether in space, ship config, space station and guild id and code name. Tags 1 to 9
 * identify the fields on the wire, so they must not be renumbered.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TeamMemberSnapShotSyncNtf
    {
        [ProtoMember(1)]
        public string PlayerGameUserId { get; set; }

        [ProtoMember(2)]
        public int CharLevel { get; set; }

        [ProtoMember(3)]
        public int CurrSolarSystemId { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(5)]
        public bool IsInSpace { get; set; }

        [ProtoMember(6)]
        public int CurrShipConfigId { get; set; }

        [ProtoMember(7)]
        public int CurrSpaceStationId { get; set; }

        [ProtoMember(8)]
        public uint GuildId { get; set; }

        [ProtoMember(9)]
        public string GuildCodeName { get; set; }
    }
}

/*
 * Protobuf notification naming a game user id and a fleet id; the user id is tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetKickOutNtf
    {
        [ProtoMember(1)]
        public string GameUserId { get; set; }

        [ProtoMember(2)]
        public ulong FleetId { get; set; }
    }
}

/*
 * Protobuf request with a fleet id, an unsigned global scene id and a ship move command info.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMembersJumpingReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public uint GlobalSceneId { get; set; }

        [ProtoMember(3)]
        public ProShipMoveCmdInfo MoveCmd { get; set; }
    }
}

/*
 * Protobuf request pairing a fleet id with one ship move command info.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetMembersUseStargateReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public ProShipMoveCmdInfo MoveCmd { get; set; }
    }
}

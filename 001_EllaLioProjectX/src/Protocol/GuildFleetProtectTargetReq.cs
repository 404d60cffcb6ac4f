/*
 * Protobuf request with a fleet id and an unsigned target ship id to protect.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetProtectTargetReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public uint TargetShipId { get; set; }
    }
}

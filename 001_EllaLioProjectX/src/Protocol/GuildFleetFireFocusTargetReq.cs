/*
 * Protobuf request with a fleet id and an unsigned target ship id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetFireFocusTargetReq
    {
        [ProtoMember(1)]
        public ulong FleetId { get; set; }

        [ProtoMember(2)]
        public uint TargetShipId { get; set; }
    }
}

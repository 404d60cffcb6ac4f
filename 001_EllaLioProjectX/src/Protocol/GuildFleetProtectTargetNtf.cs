/*
 * Protobuf notification carrying one unsigned target ship id under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetProtectTargetNtf
    {
        [ProtoMember(1)]
        public uint TargetShipId { get; set; }
    }
}

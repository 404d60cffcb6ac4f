/*
 * Protobuf notification carrying one target ship id as an unsigned int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetFireFocusTargetNtf
    {
        [ProtoMember(1)]
        public uint TargetShipId { get; set; }
    }
}

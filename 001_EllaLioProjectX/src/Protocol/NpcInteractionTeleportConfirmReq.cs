/*
 * Protobuf-net message carrying one uint InteractionNpcId under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcInteractionTeleportConfirmReq
    {
        [ProtoMember(1)]
        public uint InteractionNpcId { get; set; }
    }
}

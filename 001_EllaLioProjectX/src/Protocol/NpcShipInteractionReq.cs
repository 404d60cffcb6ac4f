/*
 * Protobuf-net message carrying one uint NpcObjId under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class NpcShipInteractionReq
    {
        [ProtoMember(1)]
        public uint NpcObjId { get; set; }
    }
}

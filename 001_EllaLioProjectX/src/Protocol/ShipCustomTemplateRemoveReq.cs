/*
 * Protobuf-net request that names one template by its int index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateRemoveReq
    {
        [ProtoMember(1)]
        public int TemplateIndex { get; set; }
    }
}

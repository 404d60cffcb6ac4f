/*
 * Protobuf-net request wrapping one template info object under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateAddReq
    {
        [ProtoMember(1)]
        public ProShipCustomTemplateInfo TemplateInfo { get; set; }
    }
}

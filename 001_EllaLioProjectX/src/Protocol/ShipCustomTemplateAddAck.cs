/*
 * Protobuf-net reply holding an int result and a template info that stays null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateAddAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public ProShipCustomTemplateInfo TemplateInfo { get; set; }
    }
}

/*
 * Protobuf-net request naming a ship instance, a template index and whether that index refers to a
 * predefined template.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateApplyReq
    {
        [ProtoMember(1)]
        public bool IsPredefineTemplate { get; set; }

        [ProtoMember(2)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(3)]
        public int TemplateIndex { get; set; }
    }
}

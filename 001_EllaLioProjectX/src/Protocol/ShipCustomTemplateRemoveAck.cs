/*
 * Protobuf-net reply giving an int result and the template index it concerns.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateRemoveAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int TemplateIndex { get; set; }
    }
}

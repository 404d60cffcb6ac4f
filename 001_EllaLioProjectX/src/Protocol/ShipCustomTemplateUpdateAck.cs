/*
 * Protobuf-net reply echoing a template index and name alongside an int result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateUpdateAck
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}

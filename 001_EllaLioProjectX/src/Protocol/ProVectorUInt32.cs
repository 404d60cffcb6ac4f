/*
 * Protobuf contract for a three-component uint vector; it uses the same tag numbers as
 * ProVectorDouble, but the wire types differ.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProVectorUInt32
    {
        [ProtoMember(1)]
        public uint X { get; set; }

        [ProtoMember(2)]
        public uint Y { get; set; }

        [ProtoMember(3)]
        public uint Z { get; set; }
    }
}

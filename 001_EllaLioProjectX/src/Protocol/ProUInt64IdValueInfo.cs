/*
 * Protobuf contract pairing an unsigned 64-bit Id with a signed 32-bit Value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProUInt64IdValueInfo
    {
        [ProtoMember(1)]
        public ulong Id { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }
    }
}

/*
 * Pairs an int Id with a free-form string Value as a protobuf-net message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCustomizedParameterInfo
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Value { get; set; }
    }
}

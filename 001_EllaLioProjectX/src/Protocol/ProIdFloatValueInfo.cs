/*
 * Pairs an int id with a value, which is declared long despite the class name.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProIdFloatValueInfo
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public long Value { get; set; }
    }
}

/*
 * Carries one function type as an int, the same field the request sends.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FunctionOpenAnimationEndAck
    {
        [ProtoMember(1)]
        public int FunctionType { get; set; }
    }
}

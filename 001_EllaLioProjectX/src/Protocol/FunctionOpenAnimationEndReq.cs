/*
 * Reports the end of an open animation for one function type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FunctionOpenAnimationEndReq
    {
        [ProtoMember(1)]
        public int FunctionType { get; set; }
    }
}

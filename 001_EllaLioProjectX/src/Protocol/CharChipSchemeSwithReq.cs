/*
 * Carries a single SchemeIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipSchemeSwithReq
    {
        [ProtoMember(1)]
        public int SchemeIndex { get; set; }
    }
}

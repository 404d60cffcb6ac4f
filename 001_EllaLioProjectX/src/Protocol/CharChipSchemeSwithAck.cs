/*
 * Pairs a Result code with a scheme index at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipSchemeSwithAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SchemeIndex { get; set; }
    }
}

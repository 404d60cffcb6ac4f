/*
 * Carries a single BoxItemIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackCompleteNtf
    {
        [ProtoMember(1)]
        public int BoxItemIndex { get; set; }
    }
}

/*
 * Carries a single ExtendIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackSlotExtendReq
    {
        [ProtoMember(1)]
        public int ExtendIndex { get; set; }
    }
}

/*
 * Carries a single SlotIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipUnSetReq
    {
        [ProtoMember(1)]
        public int SlotIndex { get; set; }
    }
}

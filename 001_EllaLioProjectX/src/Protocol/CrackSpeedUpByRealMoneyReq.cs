/*
 * Carries a single BoxItemIndex as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackSpeedUpByRealMoneyReq
    {
        [ProtoMember(1)]
        public int BoxItemIndex { get; set; }
    }
}

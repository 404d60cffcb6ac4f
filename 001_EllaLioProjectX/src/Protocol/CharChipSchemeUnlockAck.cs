/*
 * Returns a NeedTradeMoney amount and a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharChipSchemeUnlockAck
    {
        [ProtoMember(1)]
        public int NeedTradeMoney { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}

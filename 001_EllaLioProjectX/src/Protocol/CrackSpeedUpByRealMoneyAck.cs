/*
 * Pairs a RealMoneyCost amount with a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackSpeedUpByRealMoneyAck
    {
        [ProtoMember(1)]
        public int RealMoneyCost { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}

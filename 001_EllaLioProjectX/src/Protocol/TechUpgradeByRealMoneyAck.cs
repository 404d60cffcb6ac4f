/*
 * Protobuf message with four ints: RealMoneyCost, Result, TechId and TechLevel. Tags 1 to 4
 * identify these fields on the wire.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeByRealMoneyAck
    {
        [ProtoMember(1)]
        public int RealMoneyCost { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int TechId { get; set; }

        [ProtoMember(4)]
        public int TechLevel { get; set; }
    }
}

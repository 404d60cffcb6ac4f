/*
 * Returns the ExtendIndex also sent in the request, a RealMoneyCost and a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CrackSlotExtendAck
    {
        [ProtoMember(1)]
        public int ExtendIndex { get; set; }

        [ProtoMember(2)]
        public int RealMoneyCost { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}

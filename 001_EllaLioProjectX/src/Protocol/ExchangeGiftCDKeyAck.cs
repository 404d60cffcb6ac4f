/*
 * Reply to a gift key exchange, holding only an int Result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ExchangeGiftCDKeyAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}

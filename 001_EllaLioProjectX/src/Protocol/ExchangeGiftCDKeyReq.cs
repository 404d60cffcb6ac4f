/*
 * Sends the gift key as a string, which is null when tag 1 is absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ExchangeGiftCDKeyReq
    {
        [ProtoMember(1)]
        public string GiftCDkey { get; set; }
    }
}

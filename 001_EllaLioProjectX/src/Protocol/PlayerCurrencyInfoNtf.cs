/*
 * Protobuf-net message wrapping one ProCurrencyUpdateInfo under tag 1; it may be null.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerCurrencyInfoNtf
    {
        [ProtoMember(1)]
        public ProCurrencyUpdateInfo UpdateInfo { get; set; }
    }
}

/*
 * Reports a currency change as a signed ChangeValue, an unsigned CurrencyNum and an int
 * CurrencyType.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProCurrencyUpdateInfo
    {
        /// <summary>
        /// This is signed so that a decrease such as -50 fits. As a plain protobuf int64, a
        /// negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1)]
        public long ChangeValue { get; set; }

        [ProtoMember(2)]
        public ulong CurrencyNum { get; set; }

        [ProtoMember(3)]
        public int CurrencyType { get; set; }
    }
}

/*
 * Returns one currency update record, an Exp value, the IsPackage flag also found in the request,
 * and a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassRmbUpgradeAck
    {
        [ProtoMember(1)]
        public ProCurrencyUpdateInfo CurrencyUpdateInfo { get; set; }

        [ProtoMember(2)]
        public int Exp { get; set; }

        [ProtoMember(3)]
        public bool IsPackage { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }
    }
}

/*
 * Protobuf message with an Index, a Result code and nested currency and item update messages;
 * fields 3 and 4 stay null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ActivityVitalityGetRewardAck
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public ProCurrencyUpdateInfo UpdateCurrency { get; set; }

        [ProtoMember(4)]
        public ProStoreItemUpdateInfo UpdateItem { get; set; }
    }
}

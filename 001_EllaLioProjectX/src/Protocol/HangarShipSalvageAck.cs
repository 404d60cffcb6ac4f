/*
 * Protobuf-net contract with a hangar index, an IsSalvageShip flag and a result code, plus a
 * real-money count, a daily-count bool and a salvage item id, each zero or false when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipSalvageAck
    {
        [ProtoMember(1)]
        public int HangarIndex { get; set; }

        [ProtoMember(2)]
        public bool IsSalvageShip { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public int UseRealMoneyCount { get; set; }

        [ProtoMember(5)]
        public bool UseSalvageDailyCount { get; set; }

        [ProtoMember(6)]
        public int UseSalvageItemId { get; set; }
    }
}

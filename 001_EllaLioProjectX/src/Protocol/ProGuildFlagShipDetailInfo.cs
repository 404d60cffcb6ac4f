/*
 * Describes one ship record as a protobuf-net message: identity, configuration, condition,
 * placement and state. Both list properties start as empty lists, so after construction or
 * decoding they are empty rather than null even when the wire has no entries. A sender that leaves
 * the nested captain summary null simply omits field 13.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildFlagShipDetailInfo
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int ShipConfId { get; set; }

        [ProtoMember(3)]
        public string ShipName { get; set; }

        [ProtoMember(4)]
        public bool IsDestroyed { get; set; }

        /// <summary>
        /// A double, so fractional fuel amounts survive the round trip.
        /// </summary>
        [ProtoMember(5)]
        public double CurrFuel { get; set; }

        /// <summary>
        /// A repeated int field; protobuf-net adds decoded values to this pre-built list.
        /// </summary>
        [ProtoMember(6)]
        public List<int> ModuleSlotList { get; set; } = new List<int>();

        /// <summary>
        /// Armor and shield are uint, so neither can be negative on the wire.
        /// </summary>
        [ProtoMember(7)]
        public uint ArmorCurr { get; set; }

        [ProtoMember(8)]
        public uint ShieldCurr { get; set; }

        [ProtoMember(9)]
        public int ShipHangarIndex { get; set; }

        [ProtoMember(10)]
        public bool IsDeleted { get; set; }

        [ProtoMember(11)]
        public long UnpackTime { get; set; }

        [ProtoMember(12)]
        public int StoreItemIndex { get; set; }

        /// <summary>
        /// Nested player summary; stays null after decoding when field 13 is missing.
        /// </summary>
        [ProtoMember(13)]
        public ProPlayerSimplestInfo CaptainInfo { get; set; }

        [ProtoMember(14)]
        public int SolarSystemId { get; set; }

        [ProtoMember(15)]
        public int ShipState { get; set; }

        [ProtoMember(16)]
        public long ShipDestroyedTime { get; set; }

        /// <summary>
        /// Starts empty; decoding adds one ProOffLineBufInfo per entry on the wire.
        /// </summary>
        [ProtoMember(17)]
        public List<ProOffLineBufInfo> OffLineBufList { get; set; } = new List<ProOffLineBufInfo>();
    }
}

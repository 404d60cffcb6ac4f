/*
 * Describes one kill record: compensation status, instance id, per-item compensation statuses,
 * both sides' opponent info, lost bind money, lost items, the lost ship's id, solar system and
 * time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProKillRecordInfo
    {
        [ProtoMember(1)]
        public int CompensationStatus { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        /// <summary>
        /// A separate int list; nothing here ties its entries to LostItemList by index or length.
        /// </summary>
        [ProtoMember(3)]
        public List<int> ItemCompensationStatus { get; set; } = new List<int>();

        /// <summary>
        /// LosserInfo (field 4) and WinnerInfo (field 10) share the ProKillRecordOpponentInfo type.
        /// </summary>
        [ProtoMember(4)]
        public ProKillRecordOpponentInfo LosserInfo { get; set; }

        /// <summary>
        /// A double, so fractional amounts are kept.
        /// </summary>
        [ProtoMember(5)]
        public double LostBindMoney { get; set; }

        /// <summary>
        /// Starts empty; a record with no lost items decodes to an empty list.
        /// </summary>
        [ProtoMember(6)]
        public List<ProLostItemInfo> LostItemList { get; set; } = new List<ProLostItemInfo>();

        [ProtoMember(7)]
        public ulong LostShipInstanceId { get; set; }

        [ProtoMember(8)]
        public int SolarSystemId { get; set; }

        [ProtoMember(9)]
        public long Time { get; set; }

        [ProtoMember(10)]
        public ProKillRecordOpponentInfo WinnerInfo { get; set; }
    }
}

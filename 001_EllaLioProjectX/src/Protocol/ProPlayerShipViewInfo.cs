/*
 * Describes one player ship as seen in space, for protobuf-net: identity, armor, shield and
 * energy, buffs, captain data, fitting and fleet. Nested messages are left null when absent, and
 * protobuf-net writes nothing for a null member. Each list property starts as an empty list, so a
 * message with no entries still yields a non-null list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerShipViewInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public bool IsInvisible { get; set; }

        [ProtoMember(3)]
        public ProPlayerPVPInfo PlayerPVPInfo { get; set; }

        [ProtoMember(4)]
        public ProLBSyncEventInteractionInfo InteractionInfo { get; set; }

        [ProtoMember(5)]
        public ProPlayerSimpleInfo PlayerCaptain { get; set; }

        [ProtoMember(6)]
        public string ShipName { get; set; }

        [ProtoMember(7)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(8)]
        public float Armor { get; set; }

        [ProtoMember(9)]
        public float Shield { get; set; }

        [ProtoMember(10)]
        public float Energy { get; set; }

        /// <summary>
        /// Tags 11 to 17 are wire field numbers; renumbering any of them breaks reading data
        /// written with the old numbers.
        /// </summary>
        [ProtoMember(11)]
        public List<int> StaticBufList { get; set; } = new List<int>();

        [ProtoMember(12)]
        public List<ProBufInfo> DynamicBufList { get; set; } = new List<ProBufInfo>();

        [ProtoMember(13)]
        public ProCaptainBasicPropertiesInfo CaptainProperties { get; set; }

        /// <summary>
        /// The fitting; an entry with ConfigId 0 is an empty slot.
        /// </summary>
        [ProtoMember(14)]
        public List<ProShipSlotGroupInfo> HighSlotList { get; set; } = new List<ProShipSlotGroupInfo>();

        /// <summary>
        /// HighSlotAmmoList is a list of its own, and this type does not tie its entries to
        /// positions in HighSlotList.
        /// </summary>
        [ProtoMember(15)]
        public List<ProAmmoStoreItemInfo> HighSlotAmmoList { get; set; } = new List<ProAmmoStoreItemInfo>();

        [ProtoMember(16)]
        public List<ProShipSlotGroupInfo> MiddleSlotList { get; set; } = new List<ProShipSlotGroupInfo>();

        [ProtoMember(17)]
        public List<ProShipSlotGroupInfo> LowSlotList { get; set; } = new List<ProShipSlotGroupInfo>();

        [ProtoMember(18)]
        public ulong GuildFleetId { get; set; }

        /// <summary>
        /// A flag ship's fuel.
        /// </summary>
        [ProtoMember(19)]
        public uint FuelCurr { get; set; }
    }
}

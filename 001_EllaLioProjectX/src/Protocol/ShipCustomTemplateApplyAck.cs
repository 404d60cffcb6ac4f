/*
 * Protobuf-net reply to a template apply. It carries the result code, echoes the ship, template
 * index and predefined flag, and lists item moves, added items, and removed equipment and ammo.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipCustomTemplateApplyAck
    {
        /// <summary>
        /// Stays null when the sender leaves the currency update out. Tag numbers fix the wire
        /// layout, so renumbering breaks any peer that uses this contract.
        /// </summary>
        [ProtoMember(1)]
        public ProCurrencyUpdateInfo CurrencyUpdateInfo { get; set; }

        [ProtoMember(2)]
        public bool IsPredefineTemplate { get; set; }

        /// <summary>
        /// Each list is initialised, so a reply with no entries deserializes to an empty list,
        /// never null.
        /// </summary>
        [ProtoMember(3)]
        public List<ProStoreItemTransformInfo> Item2SlotGroupList { get; set; } = new List<ProStoreItemTransformInfo>();

        [ProtoMember(4)]
        public List<ProStoreItemTransformInfo> RemovedShipEquips { get; set; } = new List<ProStoreItemTransformInfo>();

        [ProtoMember(5)]
        public int Result { get; set; }

        [ProtoMember(6)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(7)]
        public List<ProStoreItemInfo> StoreItemAddList { get; set; } = new List<ProStoreItemInfo>();

        [ProtoMember(8)]
        public int TemplateIndex { get; set; }

        [ProtoMember(9)]
        public List<ProAmmoStoreItemInfo> RemovedAmmoInfoList { get; set; } = new List<ProAmmoStoreItemInfo>();
    }
}

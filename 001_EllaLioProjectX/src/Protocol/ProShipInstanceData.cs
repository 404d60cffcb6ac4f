/*
 * Stores one owned ship instance for protobuf-net: its 64-bit instance id, config id, name, state
 * and destroy state, its fitting as slot lists, the high-slot ammo and its store items.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipInstanceData
    {
        [ProtoMember(1)]
        public int DestroyState { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int ShipConfigId { get; set; }

        [ProtoMember(4)]
        public string ShipName { get; set; }

        [ProtoMember(5)]
        public int State { get; set; }

        [ProtoMember(6)]
        public List<ProAmmoStoreItemInfo> HighSlotAmmoList { get; set; } = new List<ProAmmoStoreItemInfo>();

        /// <summary>
        /// The slot lists hold item store indexes, -1 for an empty slot, as the hangar keeps them.
        /// </summary>
        [ProtoMember(7)]
        public List<int> HighSlotList { get; set; } = new List<int>();

        [ProtoMember(8)]
        public List<int> MiddleSlotList { get; set; } = new List<int>();

        [ProtoMember(9)]
        public List<int> LowSlotList { get; set; } = new List<int>();

        /// <summary>
        /// StoreItemList is a list of ints like the slot lists and starts empty; HighSlotAmmoList
        /// instead carries full ProAmmoStoreItemInfo entries.
        /// </summary>
        [ProtoMember(10)]
        public List<int> StoreItemList { get; set; } = new List<int>();
    }
}

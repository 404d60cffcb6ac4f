/*
 * Protobuf-net snapshot of a ship's state on entering space. It covers armor, shield and energy
 * values, buffs, launch timers, wing ship and flag ship data, store items and hate targets, keyed
 * by ship instance and solar system id.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceEnterNtf
    {
        [ProtoMember(1)]
        public float Armor { get; set; }

        [ProtoMember(2)]
        public uint CurrWingShipObjId { get; set; }

        [ProtoMember(3)]
        public List<ProBufInfo> DynamicBufList { get; set; } = new List<ProBufInfo>();

        [ProtoMember(4)]
        public float Energy { get; set; }

        /// <summary>
        /// Ready-for-launch times are bare uint entries with no key of their own, unlike the object
        /// lists here.
        /// </summary>
        [ProtoMember(5)]
        public List<uint> EquipGroupReadyForLaunchTime { get; set; } = new List<uint>();

        [ProtoMember(6)]
        public List<uint> HighSlotWeaponReadyForLaunchTime { get; set; } = new List<uint>();

        [ProtoMember(7)]
        public bool IsAutoFight { get; set; }

        [ProtoMember(8)]
        public bool IsWingShipEnable { get; set; }

        [ProtoMember(9)]
        public uint LastWingShipOpTime { get; set; }

        [ProtoMember(10)]
        public float Shield { get; set; }

        [ProtoMember(11)]
        public ulong ShipInstanceId { get; set; }

        [ProtoMember(12)]
        public List<ProShipStoreItemInfo> ShipStoreItem { get; set; } = new List<ProShipStoreItemInfo>();

        [ProtoMember(13)]
        public int SolarySystemId { get; set; }

        /// <summary>
        /// Static buffs are plain int ids, while the dynamic buffs above carry full buff info
        /// objects.
        /// </summary>
        [ProtoMember(14)]
        public List<int> StaticBufList { get; set; } = new List<int>();

        [ProtoMember(15)]
        public float SuperWeaponEnergy { get; set; }

        /// <summary>
        /// Unlike the lists, this object is not initialised and stays null when absent from the
        /// message.
        /// </summary>
        [ProtoMember(16)]
        public ProFlagShipInfo FlagShipInfo { get; set; }

        [ProtoMember(17)]
        public List<ProHateTargetInfo> HateTargetInitInfoList { get; set; } = new List<ProHateTargetInfo>();
    }
}

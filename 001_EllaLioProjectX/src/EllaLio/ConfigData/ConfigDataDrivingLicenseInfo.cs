/*
 * Carries one driving-license row for protobuf-net, mixing integer ID lists, enums, string keys
 * and a MaxLevel value, and every property just reads or replaces its private field. The class
 * does not check that the slot unlock lists agree with MaxLevel or that listed ship IDs exist, so
 * that depends on the data alone.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDrivingLicenseInfo")]
    [Serializable]
    public class ConfigDataDrivingLicenseInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Integer lists are not marked IsPacked, so each element gets its own key. DependsOnShips
        /// [5, 7] is written as 10 05 10 07, where key 0x10 is tag 2 with varint wire type.
        /// </summary>
        private List<int> _DependsOnShips = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DependsOnShips", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> DependsOnShips
        {
            get { return _DependsOnShips; }
            set { _DependsOnShips = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        /// <summary>
        /// LowSlotUnlockList and MiddleSlotUnlockList start empty and keep element order exactly as
        /// stored, since repeated values are read back in the order they were written.
        /// </summary>
        private List<int> _LowSlotUnlockList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LowSlotUnlockList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LowSlotUnlockList
        {
            get { return _LowSlotUnlockList; }
            set { _LowSlotUnlockList = value; }
        }

        private int _MaxLevel;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"MaxLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MaxLevel
        {
            get { return _MaxLevel; }
            set { _MaxLevel = value; }
        }

        private List<int> _MiddleSlotUnlockList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"MiddleSlotUnlockList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> MiddleSlotUnlockList
        {
            get { return _MiddleSlotUnlockList; }
            set { _MiddleSlotUnlockList = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private RankType _Rank;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Rank", DataFormat = ProtoBuf.DataFormat.Default)]
        public RankType Rank
        {
            get { return _Rank; }
            set { _Rank = value; }
        }

        private string _ShortNameStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"ShortNameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ShortNameStrKey
        {
            get { return _ShortNameStrKey; }
            set { _ShortNameStrKey = value; }
        }

        /// <summary>
        /// Type uses ShipType at tag 10, while GrandFaction and Rank sit at tags 3 and 8.
        /// Reordering the properties in source is harmless, but changing any tag number is not.
        /// </summary>
        private ShipType _Type;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}

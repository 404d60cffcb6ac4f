/*
 * Describes one guild action as a protobuf-net row of fourteen properties: a required ID, string
 * keys and resource paths for name, description, icon and picture, numeric settings, and a list of
 * ShipType values. Integer fields such as DropReward and RewardListId are stored as plain numbers,
 * and nothing here resolves them to other rows. The two recommended-number bounds are strings
 * rather than integers. Every property is a plain get/set wrapper with no validation.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildActionInfo")]
    [Serializable]
    public class ConfigDataGuildActionInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _ActionIcon;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ActionIcon", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ActionIcon
        {
            get { return _ActionIcon; }
            set { _ActionIcon = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _DropReward;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DropReward", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DropReward
        {
            get { return _DropReward; }
            set { _DropReward = value; }
        }

        /// <summary>
        /// A long under TwosComplement is a 64-bit varint. This class attaches no unit to it, and 0
        /// is left out of the stream and reads back as 0.
        /// </summary>
        private long _ExpiryTime;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ExpiryTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long ExpiryTime
        {
            get { return _ExpiryTime; }
            set { _ExpiryTime = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Stored as a plain int; this class performs no comparison with it.
        /// </summary>
        private int _NeedSolarSystemSovereignLevel;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NeedSolarSystemSovereignLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NeedSolarSystemSovereignLevel
        {
            get { return _NeedSolarSystemSovereignLevel; }
            set { _NeedSolarSystemSovereignLevel = value; }
        }

        private string _PicResString;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"PicResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PicResString
        {
            get { return _PicResString; }
            set { _PicResString = value; }
        }

        /// <summary>
        /// Kept as a string, so a caller that needs a number must parse it and handle null or
        /// non-numeric text. Max and Min are independent, and nothing here keeps Min at or below
        /// Max.
        /// </summary>
        private string _RecommandNumberMax;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"RecommandNumberMax", DataFormat = ProtoBuf.DataFormat.Default)]
        public string RecommandNumberMax
        {
            get { return _RecommandNumberMax; }
            set { _RecommandNumberMax = value; }
        }

        private string _RecommandNumberMin;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"RecommandNumberMin", DataFormat = ProtoBuf.DataFormat.Default)]
        public string RecommandNumberMin
        {
            get { return _RecommandNumberMin; }
            set { _RecommandNumberMin = value; }
        }

        private int _RewardListId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"RewardListId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RewardListId
        {
            get { return _RewardListId; }
            set { _RewardListId = value; }
        }

        /// <summary>
        /// Each ShipType is written as its enum integer, one element per entry. An empty list
        /// writes nothing under tag 12 and reads back as empty.
        /// </summary>
        private List<ShipType> _ShipTypeLimit = new List<ShipType>();
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"ShipTypeLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipType> ShipTypeLimit
        {
            get { return _ShipTypeLimit; }
            set { _ShipTypeLimit = value; }
        }

        // The information points issuing the action costs from the guild's own space, and the
        // share added to it for each jump farther out (GuildClient.CalcInfoPointJumpMulti). No
        // caller names these columns; they are chosen for the cost the action screen shows.
        private long _InformationPointCost;
        /// <summary>
        /// Tags 13 and 14 sit outside the alphabetical order of tags 2 to 12, so the earlier
        /// numbers stay unchanged for data already encoded with them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"InformationPointCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long InformationPointCost
        {
            get { return _InformationPointCost; }
            set { _InformationPointCost = value; }
        }

        /// <summary>
        /// FixedSize writes the float as four bytes, the standard protobuf encoding for a float. A
        /// value of 0 is omitted like the other defaults.
        /// </summary>
        private float _InformationPointJumpMulti;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"InformationPointJumpMulti", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float InformationPointJumpMulti
        {
            get { return _InformationPointJumpMulti; }
            set { _InformationPointJumpMulti = value; }
        }
    }
}

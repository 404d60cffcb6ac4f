/*
 * Describes a star group for protobuf-net: its required ID, a list of entry solar system ids for
 * frigates, two level values and a list of ShipType limits. Both lists start empty rather than
 * null, so a freshly made or decoded row can be iterated without a null check unless a setter has
 * put null in.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataWormholeStarGroupInfo")]
    [Serializable]
    public class ConfigDataWormholeStarGroupInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Written unpacked, one field-2 entry per id; decoding adds each entry to the list the
        /// initializer created.
        /// </summary>
        private List<int> _EntrySolarSystemIdListForFrigate = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EntrySolarSystemIdListForFrigate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> EntrySolarSystemIdListForFrigate
        {
            get { return _EntrySolarSystemIdListForFrigate; }
            set { _EntrySolarSystemIdListForFrigate = value; }
        }

        private int _PLevel;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"PLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PLevel
        {
            get { return _PLevel; }
            set { _PLevel = value; }
        }

        private int _RecommendLevel;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"RecommendLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RecommendLevel
        {
            get { return _RecommendLevel; }
            set { _RecommendLevel = value; }
        }

        /// <summary>
        /// Enum list in field 5; each ShipType is written as its numeric value, so stored data
        /// keeps its meaning only while those numbers stay the same.
        /// </summary>
        private List<ShipType> _ShipTypeLimit = new List<ShipType>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ShipTypeLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipType> ShipTypeLimit
        {
            get { return _ShipTypeLimit; }
            set { _ShipTypeLimit = value; }
        }
    }
}

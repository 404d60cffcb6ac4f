/*
 * Holds one NPC captain ship growth line row for protobuf-net: an ID and an ordered list of ints
 * under tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainShipGrowthLineInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainShipGrowthLineInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list starts empty, so an absent list reads back empty rather than null; element
        /// order is kept through serialization and duplicates are allowed.
        /// </summary>
        private List<int> _ShipList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ShipList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> ShipList
        {
            get { return _ShipList; }
            set { _ShipList = value; }
        }
    }
}

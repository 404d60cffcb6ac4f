/*
 * Stores an integer ID, a string key and a second integer under protobuf-net tags 1 to 3, behind
 * plain read-write properties.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataTradeItemInfo")]
    [Serializable]
    public class ConfigDataTradeItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        /// <summary>
        /// A null DescStrKey is skipped when writing and stays null when tag 2 is absent on
        /// reading, so readers of this property must allow null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _NPCShopID;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NPCShopID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NPCShopID
        {
            get { return _NPCShopID; }
            set { _NPCShopID = value; }
        }
    }
}

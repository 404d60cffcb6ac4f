/*
 * A config record mapping an ID to an ordered list of integers, NPCShopItemList, stored under
 * protobuf-net tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShopItemListInfo")]
    [Serializable]
    public class ConfigDataNpcShopItemListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Entries keep their stored order and duplicates are not removed. The list is empty, not
        /// null, on a newly built record, and an empty list writes nothing.
        /// </summary>
        private List<int> _NPCShopItemList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NPCShopItemList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> NPCShopItemList
        {
            get { return _NPCShopItemList; }
            set { _NPCShopItemList = value; }
        }
    }
}

/*
 * Holds a config record for an item type made of an NpcShopItemCategory enum, the IsBlueprintType
 * and IsShowInAuction flags, and a NameStrKey string. Each is an optional protobuf-net field after
 * the required ID, numbered 2 to 5 in name order.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShopItemTypeInfo")]
    [Serializable]
    public class ConfigDataNpcShopItemTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Stored by its integer value. An absent tag leaves the member at the enum's 0 value.
        /// </summary>
        private NpcShopItemCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcShopItemCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        /// <summary>
        /// Bools default to false, and false is not written. A record read back without tag 3 or 4
        /// has both flags off.
        /// </summary>
        private bool _IsBlueprintType;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsBlueprintType", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBlueprintType
        {
            get { return _IsBlueprintType; }
            set { _IsBlueprintType = value; }
        }

        private bool _IsShowInAuction;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsShowInAuction", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsShowInAuction
        {
            get { return _IsShowInAuction; }
            set { _IsShowInAuction = value; }
        }

        /// <summary>
        /// A string under tag 5, null when absent; no default text is set here.
        /// </summary>
        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}

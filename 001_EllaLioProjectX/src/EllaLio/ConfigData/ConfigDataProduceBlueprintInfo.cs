/*
 * Holds one blueprint record in protobuf-net fields 1 to 16. It contains lists of CostInfo,
 * ConfIdLevelInfo and ItemObtainSourceType entries, the product fields ProductId, ProductType and
 * ProductCount, display strings, a sale price, a time cost and a packed size. The properties are
 * plain storage with no range checks, so a negative ProductCount or TimeCost is kept as given. Any
 * rules between fields are applied by the code that reads the record.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataProduceBlueprintInfo")]
    [Serializable]
    public class ConfigDataProduceBlueprintInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// BlueprintType and ProductType are enums written as their numbers, so reordering their
        /// members changes what stored records mean.
        /// </summary>
        private BlueprintType _BlueprintType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BlueprintType", DataFormat = ProtoBuf.DataFormat.Default)]
        public BlueprintType BlueprintType
        {
            get { return _BlueprintType; }
            set { _BlueprintType = value; }
        }

        /// <summary>
        /// Stored as a bare int with no enum, so this class places no limit on its valid values.
        /// </summary>
        private int _CaptainPropertyCategory;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CaptainPropertyCategory", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CaptainPropertyCategory
        {
            get { return _CaptainPropertyCategory; }
            set { _CaptainPropertyCategory = value; }
        }

        /// <summary>
        /// CostList and DependTechList start as empty lists and stay non-null after construction
        /// unless a caller assigns null through the setter.
        /// </summary>
        private List<CostInfo> _CostList = new List<CostInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CostList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CostInfo> CostList
        {
            get { return _CostList; }
            set { _CostList = value; }
        }

        private List<ConfIdLevelInfo> _DependTechList = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DependTechList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> DependTechList
        {
            get { return _DependTechList; }
            set { _DependTechList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// protobuf-net omits this bool while it is false, so false and absent read back the same.
        /// </summary>
        private bool _IsBindOnPick;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"IsBindOnPick", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBindOnPick
        {
            get { return _IsBindOnPick; }
            set { _IsBindOnPick = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Holds ItemObtainSourceType values. The list is not packed, so each entry carries its own
        /// field 10 tag.
        /// </summary>
        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }

        /// <summary>
        /// FixedSize makes the float take exactly four bytes on the wire.
        /// </summary>
        private float _PackedSize;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"PackedSize", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float PackedSize
        {
            get { return _PackedSize; }
            set { _PackedSize = value; }
        }

        /// <summary>
        /// TwosComplement writes ints as plain varints, so a small positive count takes one byte
        /// while a negative one takes ten.
        /// </summary>
        private int _ProductCount;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"ProductCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ProductCount
        {
            get { return _ProductCount; }
            set { _ProductCount = value; }
        }

        private int _ProductId;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"ProductId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private StoreItemType _ProductType;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"ProductType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }

        /// <summary>
        /// SalePrice and TimeCost are ints with no units given in this class, and they read back as
        /// 0 when absent from the data.
        /// </summary>
        private int _SalePrice;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"SalePrice", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SalePrice
        {
            get { return _SalePrice; }
            set { _SalePrice = value; }
        }

        private int _TimeCost;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"TimeCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TimeCost
        {
            get { return _TimeCost; }
            set { _TimeCost = value; }
        }
    }
}

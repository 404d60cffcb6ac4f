/*
 * Describes one gift package as a protobuf-net row of fifteen tagged members. They are a required
 * ID, enum settings for category, theme and buy-count limit, the string keys DescStrKey and
 * NameStrKey, an icon path, and the integers Discount, PackageValue, PreGiftPackageId and
 * UIPriority. Four members are lists: GiftPackageContent and GiftPackageContent4Display hold
 * QuestRewardInfo entries, and FeatureList and GiftPackageContentDesc hold plain integers. Every
 * property is a plain get/set over its field with no checks, and integer references such as
 * PreGiftPackageId are never resolved here.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGiftPackageInfo")]
    [Serializable]
    public class ConfigDataGiftPackageInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Enums with DataFormat.Default go on the wire as their underlying integer, so renumbering
        /// GiftPackageBuyCountLimitType members changes what stored rows mean, and an unwritten
        /// field reads back as the enum value 0.
        /// </summary>
        private GiftPackageBuyCountLimitType _BuyCountLimitType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BuyCountLimitType", DataFormat = ProtoBuf.DataFormat.Default)]
        public GiftPackageBuyCountLimitType BuyCountLimitType
        {
            get { return _BuyCountLimitType; }
            set { _BuyCountLimitType = value; }
        }

        private GiftPackageCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public GiftPackageCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private int _Discount;
        /// <summary>
        /// TwosComplement writes a plain varint: a discount of 20 takes one byte, but any negative
        /// value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Discount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Discount
        {
            get { return _Discount; }
            set { _Discount = value; }
        }

        /// <summary>
        /// Created empty so that a freshly constructed row, or one whose stream has no tag 6
        /// entries, exposes an empty list rather than null. The setter can still replace it with
        /// anything, including null.
        /// </summary>
        private List<int> _FeatureList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"FeatureList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> FeatureList
        {
            get { return _FeatureList; }
            set { _FeatureList = value; }
        }

        private List<QuestRewardInfo> _GiftPackageContent = new List<QuestRewardInfo>();
        /// <summary>
        /// Each QuestRewardInfo element is written as a nested message under tag 7. The tag 8 list
        /// has the same element type but is stored separately, so the two lists can hold different
        /// entries.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"GiftPackageContent", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> GiftPackageContent
        {
            get { return _GiftPackageContent; }
            set { _GiftPackageContent = value; }
        }

        private List<QuestRewardInfo> _GiftPackageContent4Display = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"GiftPackageContent4Display", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> GiftPackageContent4Display
        {
            get { return _GiftPackageContent4Display; }
            set { _GiftPackageContent4Display = value; }
        }

        /// <summary>
        /// Plain integers under tag 9, stored independently of GiftPackageContent, and nothing in
        /// this class ties their counts or order together.
        /// </summary>
        private List<int> _GiftPackageContentDesc = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"GiftPackageContentDesc", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> GiftPackageContentDesc
        {
            get { return _GiftPackageContentDesc; }
            set { _GiftPackageContentDesc = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _PackageValue;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"PackageValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PackageValue
        {
            get { return _PackageValue; }
            set { _PackageValue = value; }
        }

        private int _PreGiftPackageId;
        /// <summary>
        /// Holds an ID as a bare int only. The value 0 is not written because it equals
        /// protobuf-net's implicit default, and it reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"PreGiftPackageId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PreGiftPackageId
        {
            get { return _PreGiftPackageId; }
            set { _PreGiftPackageId = value; }
        }

        private GiftPackageTheme _Theme;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"Theme", DataFormat = ProtoBuf.DataFormat.Default)]
        public GiftPackageTheme Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }

        private int _UIPriority;
        /// <summary>
        /// Tags must stay unique within the contract, so a new column needs an unused number such
        /// as 16, which lets data written with tags 1 to 15 still decode unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"UIPriority", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UIPriority
        {
            get { return _UIPriority; }
            set { _UIPriority = value; }
        }
    }
}

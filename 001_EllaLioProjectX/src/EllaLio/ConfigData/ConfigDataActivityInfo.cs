/*
 * Defines one activity configuration row as a protobuf-net contract with fifteen fields tagged 1
 * to 15 in declaration order. Only ID is marked required. The rewards are a nested list of
 * ActivityRewardInfo messages. The other members are enums, strings, flags and integers stored
 * with no logic of their own, so any meaning or checking of these values happens wherever the
 * records are read.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataActivityInfo")]
    [Serializable]
    public class ConfigDataActivityInfo
    {
        private int _ID;
        /// <summary>
        /// Because of IsRequired = true, protobuf-net writes tag 1 even when ID is 0, so every
        /// serialized record carries its ID.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ActivityPointCost;
        /// <summary>
        /// Tag numbers, not property names, identify fields in stored data. Renaming a property is
        /// harmless, but changing a tag number sends previously serialized values to the wrong
        /// field or gets them skipped.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ActivityPointCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ActivityPointCost
        {
            get { return _ActivityPointCost; }
            set { _ActivityPointCost = value; }
        }

        private ActivityType _ActivityType;
        /// <summary>
        /// ActivityType and RelatedSystemFuncType are serialized as their underlying integers.
        /// Stored data depends on the numeric values of those enum members staying fixed.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ActivityType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ActivityType ActivityType
        {
            get { return _ActivityType; }
            set { _ActivityType = value; }
        }

        private string _DescStrKey;
        /// <summary>
        /// The five string fields (tags 4, 5, 8, 9 and 14) are length-prefixed UTF-8 on the wire.
        /// None has an initializer, so a null string is not written and reads back as null rather
        /// than as an empty string.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResString;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResString
        {
            get { return _IconResString; }
            set { _IconResString = value; }
        }

        private bool _IsDaily;
        /// <summary>
        /// IsDaily and IsValid are encoded as a varint 0 or 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"IsDaily", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsDaily
        {
            get { return _IsDaily; }
            set { _IsDaily = value; }
        }

        private bool _IsValid;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"IsValid", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private string _PicResString;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"PicResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PicResString
        {
            get { return _PicResString; }
            set { _PicResString = value; }
        }

        private SystemFuncType _RelatedSystemFuncType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"RelatedSystemFuncType", DataFormat = ProtoBuf.DataFormat.Default)]
        public SystemFuncType RelatedSystemFuncType
        {
            get { return _RelatedSystemFuncType; }
            set { _RelatedSystemFuncType = value; }
        }

        /// <summary>
        /// The initializer gives a record with no rewards an empty RewardList instead of null.
        /// protobuf-net adds incoming elements to the existing list, so deserializing into an
        /// instance that already holds rewards appends to them. The public setter can still replace
        /// the list with null.
        /// </summary>
        private List<ActivityRewardInfo> _RewardList = new List<ActivityRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ActivityRewardInfo> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }

        private int _RewardPreview;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"RewardPreview", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RewardPreview
        {
            get { return _RewardPreview; }
            set { _RewardPreview = value; }
        }

        private int _SortPriority;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"SortPriority", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SortPriority
        {
            get { return _SortPriority; }
            set { _SortPriority = value; }
        }

        private string _UnLockStrKey;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"UnLockStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string UnLockStrKey
        {
            get { return _UnLockStrKey; }
            set { _UnLockStrKey = value; }
        }

        private int _Vitality;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"Vitality", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Vitality
        {
            get { return _Vitality; }
            set { _Vitality = value; }
        }
    }
}

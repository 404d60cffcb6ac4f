/*
 * Holds one faction credit level reward row for protobuf-net: a CreditNeed threshold, three float
 * values, name and description keys, and a StoreItemList of CreditRewardItemInfo. No arithmetic is
 * done here; combining Credit, CreditCurrencyFactor and CreditFactor is left to callers.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditLevelRewardInfo")]
    [Serializable]
    public class ConfigDataFactionCreditLevelRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The three float members use FixedSize, so each takes four bytes after a one-byte key. A
        /// value of 0.0 is omitted and reads back as 0.
        /// </summary>
        private float _Credit;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Credit", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Credit
        {
            get { return _Credit; }
            set { _Credit = value; }
        }

        private float _CreditCurrencyFactor;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CreditCurrencyFactor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CreditCurrencyFactor
        {
            get { return _CreditCurrencyFactor; }
            set { _CreditCurrencyFactor = value; }
        }

        private float _CreditFactor;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"CreditFactor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float CreditFactor
        {
            get { return _CreditFactor; }
            set { _CreditFactor = value; }
        }

        /// <summary>
        /// CreditNeed is an int varint, so values above 127 take two or more bytes; for example,
        /// 5000 is written as 88 27.
        /// </summary>
        private int _CreditNeed;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"CreditNeed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CreditNeed
        {
            get { return _CreditNeed; }
            set { _CreditNeed = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// StoreItemList starts empty, and each CreditRewardItemInfo is written as its own
        /// length-delimited record under tag 8, in list order.
        /// </summary>
        private List<CreditRewardItemInfo> _StoreItemList = new List<CreditRewardItemInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"StoreItemList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CreditRewardItemInfo> StoreItemList
        {
            get { return _StoreItemList; }
            set { _StoreItemList = value; }
        }
    }
}

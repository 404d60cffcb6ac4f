/*
 * A protobuf-net row for a currency: a required ID, a float rate, a string key and a list of
 * obtain-source enum values.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCurrencyInfo")]
    [Serializable]
    public class ConfigDataCurrencyInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        // A float: costs are divided by it and rounded up (LogicBlockCharacterBase.CalcRealMoneyByCostInfo).
        private float _ExchangeRate;
        /// <summary>
        /// A rate missing from the data reads back as 0. In C#, float division by 0 yields infinity
        /// or NaN instead of throwing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ExchangeRate", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ExchangeRate
        {
            get { return _ExchangeRate; }
            set { _ExchangeRate = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<ItemObtainSourceType> _ObtainSourceList = new List<ItemObtainSourceType>();
        /// <summary>
        /// Starts empty, so a currency with no stored sources yields an empty list. Entries that
        /// are read are added in stored order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ObtainSourceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ItemObtainSourceType> ObtainSourceList
        {
            get { return _ObtainSourceList; }
            set { _ObtainSourceList = value; }
        }
    }
}

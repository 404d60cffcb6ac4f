/*
 * Defines one recharge offer row as a protobuf-net contract: a required ID, a currency amount, a
 * discount, first-time and normal bonuses, an icon path and a name key. Each value is a private
 * field behind a get/set property. Tags 1 to 7 in the attributes identify each value in the
 * serialized data, so changing a tag would misread rows written earlier.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataRechargeItemInfo")]
    [Serializable]
    public class ConfigDataRechargeItemInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// CurrencyCount, Discount and both bonuses are TwosComplement varints. No unit or range is
        /// enforced here, so negative values are accepted and take ten bytes each.
        /// </summary>
        private int _CurrencyCount;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CurrencyCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CurrencyCount
        {
            get { return _CurrencyCount; }
            set { _CurrencyCount = value; }
        }

        private int _Discount;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Discount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Discount
        {
            get { return _Discount; }
            set { _Discount = value; }
        }

        private int _FirstTimeBonus;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FirstTimeBonus", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FirstTimeBonus
        {
            get { return _FirstTimeBonus; }
            set { _FirstTimeBonus = value; }
        }

        /// <summary>
        /// IconPath and NameStrKey are plain strings with no checks; a null value is omitted on
        /// save.
        /// </summary>
        private string _IconPath;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IconPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconPath
        {
            get { return _IconPath; }
            set { _IconPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _NormalBonus;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NormalBonus", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NormalBonus
        {
            get { return _NormalBonus; }
            set { _NormalBonus = value; }
        }
    }
}

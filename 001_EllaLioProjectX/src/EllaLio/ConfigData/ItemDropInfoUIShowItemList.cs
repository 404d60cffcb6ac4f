using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ItemDropInfoUIShowItemList")]
    [Serializable]
    public class ItemDropInfoUIShowItemList
    {
        private int _configId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"configId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int configId
        {
            get { return _configId; }
            set { _configId = value; }
        }

        private bool _isBigPR;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"isBigPR", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool isBigPR
        {
            get { return _isBigPR; }
            set { _isBigPR = value; }
        }

        private int _itemIsBind;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"itemIsBind", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemIsBind
        {
            get { return _itemIsBind; }
            set { _itemIsBind = value; }
        }

        private StoreItemType _type;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"type", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}

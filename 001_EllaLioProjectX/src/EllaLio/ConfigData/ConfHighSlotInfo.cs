/*
 * Pairs an item with its ammunition. Each one is given as an integer id plus a StoreItemType, and
 * the five fields form a protobuf-net contract tagged 1 to 5 in declaration order. No field is
 * marked required, so a zero id or count is treated like any other default value by the
 * serializer. Nothing in the type checks that an id agrees with its type field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfHighSlotInfo")]
    [Serializable]
    public class ConfHighSlotInfo
    {
        private int _AmmoCount;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"AmmoCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmmoCount
        {
            get { return _AmmoCount; }
            set { _AmmoCount = value; }
        }

        private int _AmmoItemId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AmmoItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmmoItemId
        {
            get { return _AmmoItemId; }
            set { _AmmoItemId = value; }
        }

        private StoreItemType _AmmoItemType;
        /// <summary>
        /// With DataFormat.Default the enum's underlying integer goes on the wire. Changing the
        /// numeric values of StoreItemType members changes what stored data decodes to.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AmmoItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType AmmoItemType
        {
            get { return _AmmoItemType; }
            set { _AmmoItemType = value; }
        }

        private int _ItemId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        private StoreItemType _ItemType;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
    }
}

/*
 * One entry of a monster drop: an item type, id, count and a bind flag, under protobuf tags 4, 2,
 * 1 and 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"SignalInfoMonsterDropInfo")]
    [Serializable]
    public class SignalInfoMonsterDropInfo
    {
        private int _Count;
        /// <summary>
        /// Count is a varint; a negative value costs ten bytes, and an unset value reads as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private bool _IsBind;
        /// <summary>
        /// IsBind is false unless set, so a drop defined without it comes out unbound.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsBind", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsBind
        {
            get { return _IsBind; }
            set { _IsBind = value; }
        }

        private StoreItemType _Type;
        /// <summary>
        /// Unset, Type is StoreItemType_Ship (0).
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}

/*
 * One entry of a ship component list: a component id and a number, both varint ints under protobuf
 * tags 2 and 1.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipCompListConfInfo")]
    [Serializable]
    public class ShipCompListConfInfo
    {
        private int _Num;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Num
        {
            get { return _Num; }
            set { _Num = value; }
        }

        private int _shipCompId;
        /// <summary>
        /// Binary data depends only on tag 2; the lowercase name matters only where the contract is
        /// matched by name.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"shipCompId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int shipCompId
        {
            get { return _shipCompId; }
            set { _shipCompId = value; }
        }
    }
}

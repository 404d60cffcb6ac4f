/*
 * Pairs an equipment category with an equipment type: two enum values under protobuf tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"RationalEquipType")]
    [Serializable]
    public class RationalEquipType
    {
        private EquipCategory _Category;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Category", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipCategory Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private EquipType _Type;
        /// <summary>
        /// Both enums hold their zero member in a new instance, and keep it when the field is
        /// absent from the data.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public EquipType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}

/*
 * Orders ship sizes by value: N, S, M, L and XL take 1 to 5, between Invalid (0) and Max (6).
 * Numeric comparison of two valid sizes follows this order, so S (2) is less than L (4).
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipSizeType")]
    public enum ShipSizeType
    {
        /// <summary>
        /// Invalid is 0, so an unset size reads as Invalid.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_Invalid", Value = 0)]
        ShipSizeType_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_N", Value = 1)]
        ShipSizeType_N = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_S", Value = 2)]
        ShipSizeType_S = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_M", Value = 3)]
        ShipSizeType_M = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_L", Value = 4)]
        ShipSizeType_L = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_XL", Value = 5)]
        ShipSizeType_XL = 5,
        /// <summary>
        /// Max is one above the largest real size, XL (5).
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipSizeType_Max", Value = 6)]
        ShipSizeType_Max = 6,
    }
}

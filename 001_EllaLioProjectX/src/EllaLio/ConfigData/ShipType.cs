/*
 * Numbers ship classes with the same value in C# and on the wire. The real classes run from
 * Frigate (1) to Building (9), and ShipType_None (10) and Invalid (11) come after them. An unset
 * field holds ShipType_Invalid (0).
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipType")]
    public enum ShipType
    {
        /// <summary>
        /// ShipType_Invalid (0) and Invalid (11) are different values, so a check against one never
        /// matches the other.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Invalid", Value = 0)]
        ShipType_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Frigate", Value = 1)]
        ShipType_Frigate = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Destroyer", Value = 2)]
        ShipType_Destroyer = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Cruiser", Value = 3)]
        ShipType_Cruiser = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_BattleCruiser", Value = 4)]
        ShipType_BattleCruiser = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_BattleShip", Value = 5)]
        ShipType_BattleShip = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Industry", Value = 6)]
        ShipType_Industry = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Carrier", Value = 7)]
        ShipType_Carrier = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Flagship", Value = 8)]
        ShipType_Flagship = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_Building", Value = 9)]
        ShipType_Building = 9,
        /// <summary>
        /// ShipType_None sits at 10, not 0, so an unset ship type is ShipType_Invalid rather than
        /// None.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipType_None", Value = 10)]
        ShipType_None = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"Invalid", Value = 11)]
        Invalid = 11,
    }
}

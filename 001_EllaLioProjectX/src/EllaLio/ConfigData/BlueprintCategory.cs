/*
 * Groups blueprints by what they produce, as a protobuf-net enum numbered 0 to 6. The wire carries
 * the numbers, so changing them breaks data already stored or sent.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"BlueprintCategory")]
    public enum BlueprintCategory
    {
        /// <summary>
        /// 0 is the protobuf default, so a blueprint without a category reads back as Invalid.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_Invalid", Value = 0)]
        BlueprintCategory_Invalid = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_AmmoBlueprint", Value = 1)]
        BlueprintCategory_AmmoBlueprint = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_ComponentBlueprint", Value = 2)]
        BlueprintCategory_ComponentBlueprint = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_DeviceBlueprint", Value = 3)]
        BlueprintCategory_DeviceBlueprint = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_OtherBlueprint", Value = 4)]
        BlueprintCategory_OtherBlueprint = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_ShipBlueprint", Value = 5)]
        BlueprintCategory_ShipBlueprint = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"BlueprintCategory_WeaponBlueprint", Value = 6)]
        BlueprintCategory_WeaponBlueprint = 6,
    }
}

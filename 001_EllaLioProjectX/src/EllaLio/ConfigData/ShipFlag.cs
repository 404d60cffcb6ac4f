using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipFlag")]
    public enum ShipFlag
    {
        // A bit of the ship config's Flag mask, tested as (Flag & bit) != 0, so it cannot be 0;
        // chosen as the first bit, 1. The ship also needs no licence for its middle and low
        // slots (LBStaticShipBase.CheckShipFlag, LogicBlockShipCustomTemplateBase).
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFlag_StrikeWithoutDrivingLicense", Value = 1)]
        ShipFlag_StrikeWithoutDrivingLicense = 1,
    }
}

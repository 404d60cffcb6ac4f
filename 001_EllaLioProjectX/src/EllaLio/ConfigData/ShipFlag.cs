using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipFlag")]
    public enum ShipFlag
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFlag_StrikeWithoutDrivingLicense", Value = 0)]
        ShipFlag_StrikeWithoutDrivingLicense = 0,
    }
}

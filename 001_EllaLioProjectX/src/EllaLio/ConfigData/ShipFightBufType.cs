using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipFightBufType")]
    public enum ShipFightBufType
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Attack", Value = 0)]
        ShipFightBufType_Attack = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Defense", Value = 1)]
        ShipFightBufType_Defense = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Electric", Value = 2)]
        ShipFightBufType_Electric = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Move", Value = 3)]
        ShipFightBufType_Move = 3,
    }
}

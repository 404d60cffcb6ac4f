using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipFightBufType")]
    public enum ShipFightBufType
    {
        // None (0) is a buff that is no fight buff; the four fight types follow from 1, as
        // LogicBlockShipCompBufContainerBase.GetIndexByFightBufType indexes them by value - 1,
        // and End bounds them (LBBufBase.IsShipFightBuf).
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_None", Value = 0)]
        ShipFightBufType_None = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Attack", Value = 1)]
        ShipFightBufType_Attack = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Defense", Value = 2)]
        ShipFightBufType_Defense = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Electric", Value = 3)]
        ShipFightBufType_Electric = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_Move", Value = 4)]
        ShipFightBufType_Move = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"ShipFightBufType_End", Value = 5)]
        ShipFightBufType_End = 5,
    }
}

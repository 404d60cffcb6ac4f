/*
 * A memberless protobuf-net contract; an instance writes no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"MonsterSelectInfo")]
    [Serializable]
    public class MonsterSelectInfo
    {
    }
}

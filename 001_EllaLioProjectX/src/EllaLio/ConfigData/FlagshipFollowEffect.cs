/*
 * A protobuf-net contract with no members, so an instance writes no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"FlagshipFollowEffect")]
    [Serializable]
    public class FlagshipFollowEffect
    {
    }
}

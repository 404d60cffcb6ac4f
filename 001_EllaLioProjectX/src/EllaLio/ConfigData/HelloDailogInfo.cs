/*
 * A protobuf-net contract with no members; it serializes to nothing.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"HelloDailogInfo")]
    [Serializable]
    public class HelloDailogInfo
    {
    }
}

/*
 * A protobuf-net contract with no members; an instance serializes to an empty message.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBItemInfo")]
    [Serializable]
    public class GDBItemInfo
    {
    }
}

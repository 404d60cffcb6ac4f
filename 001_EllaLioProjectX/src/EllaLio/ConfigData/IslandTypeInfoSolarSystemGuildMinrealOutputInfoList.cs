/*
 * A protobuf-net contract declaring no members, so an instance neither writes nor reads any field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"IslandTypeInfoSolarSystemGuildMinrealOutputInfoList")]
    [Serializable]
    public class IslandTypeInfoSolarSystemGuildMinrealOutputInfoList
    {
    }
}

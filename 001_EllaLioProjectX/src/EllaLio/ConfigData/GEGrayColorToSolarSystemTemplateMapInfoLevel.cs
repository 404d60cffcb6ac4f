/*
 * An empty protobuf-net contract: it declares no members, so it serializes nothing.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEGrayColorToSolarSystemTemplateMapInfoLevel")]
    [Serializable]
    public class GEGrayColorToSolarSystemTemplateMapInfoLevel
    {
    }
}

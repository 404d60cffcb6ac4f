/*
 * A protobuf-net contract without members; instances write no fields at all.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEMoonCountDataInfoOrbitRadiusRange")]
    [Serializable]
    public class GEMoonCountDataInfoOrbitRadiusRange
    {
    }
}

/*
 * An empty protobuf-net contract, so each instance serializes to no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GEPlanetDataInfoOrbitRadiusRange")]
    [Serializable]
    public class GEPlanetDataInfoOrbitRadiusRange
    {
    }
}

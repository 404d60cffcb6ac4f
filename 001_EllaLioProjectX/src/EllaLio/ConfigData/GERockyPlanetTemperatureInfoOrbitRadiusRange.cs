/*
 * Declares no members for protobuf-net, so an instance writes nothing when serialized.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GERockyPlanetTemperatureInfoOrbitRadiusRange")]
    [Serializable]
    public class GERockyPlanetTemperatureInfoOrbitRadiusRange
    {
    }
}

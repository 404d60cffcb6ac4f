/*
 * An empty protobuf-net contract; an instance serializes to no fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigParams")]
    [Serializable]
    public class ConfigParams
    {
    }
}

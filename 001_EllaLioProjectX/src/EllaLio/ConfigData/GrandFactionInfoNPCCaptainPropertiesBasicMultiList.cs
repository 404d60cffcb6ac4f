/*
 * A memberless protobuf-net contract; serializing an instance produces no fields and reading one
 * sets nothing.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GrandFactionInfoNPCCaptainPropertiesBasicMultiList")]
    [Serializable]
    public class GrandFactionInfoNPCCaptainPropertiesBasicMultiList
    {
    }
}

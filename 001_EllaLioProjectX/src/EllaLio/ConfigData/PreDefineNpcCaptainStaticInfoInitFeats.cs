/*
 * An empty protobuf-net contract: with no members, an instance serializes to nothing.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PreDefineNpcCaptainStaticInfoInitFeats")]
    [Serializable]
    public class PreDefineNpcCaptainStaticInfoInitFeats
    {
    }
}

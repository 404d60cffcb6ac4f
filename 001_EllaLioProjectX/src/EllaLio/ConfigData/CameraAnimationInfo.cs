/*
 * Declares an empty protobuf contract type that has no serialized members.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CameraAnimationInfo")]
    [Serializable]
    public class CameraAnimationInfo
    {
    }
}

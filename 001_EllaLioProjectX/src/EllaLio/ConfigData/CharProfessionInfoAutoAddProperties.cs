using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CharProfessionInfoAutoAddProperties")]
    [Serializable]
    public class CharProfessionInfoAutoAddProperties
    {
    }
}

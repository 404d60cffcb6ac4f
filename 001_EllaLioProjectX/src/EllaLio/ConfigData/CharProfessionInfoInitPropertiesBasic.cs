using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"CharProfessionInfoInitPropertiesBasic")]
    [Serializable]
    public class CharProfessionInfoInitPropertiesBasic
    {
    }
}

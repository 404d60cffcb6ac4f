using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"FactionCreditModifyRelativeInfoFactionFactorList")]
    [Serializable]
    public class FactionCreditModifyRelativeInfoFactionFactorList
    {
    }
}

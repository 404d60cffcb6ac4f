using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"UserGuideStepInfoPageList")]
    [Serializable]
    public class UserGuideStepInfoPageList
    {
    }
}

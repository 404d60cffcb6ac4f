using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Scene and galaxy data shared by client and server. Only the hotfix delegate registration
    /// (AutoIL.ILRegType) names this type; no code reads a member yet.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"SceneDummyObjectInfo")]
    [Serializable]
    public class SceneDummyObjectInfo
    {
    }
}

/*
 * Protobuf notification carrying a list of global scene infos, initialized empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GlobalSceneSyncNtf
    {
        [ProtoMember(1)]
        public List<ProGlobalSceneInfo> GlobalSceneList { get; set; } = new List<ProGlobalSceneInfo>();
    }
}

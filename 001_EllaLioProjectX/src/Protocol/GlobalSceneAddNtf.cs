/*
 * Protobuf notification carrying one global scene info object under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GlobalSceneAddNtf
    {
        [ProtoMember(1)]
        public ProGlobalSceneInfo GlobalScene { get; set; }
    }
}

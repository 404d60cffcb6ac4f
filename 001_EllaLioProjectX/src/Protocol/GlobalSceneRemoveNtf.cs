using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GlobalSceneRemoveNtf
    {
        [ProtoMember(1)]
        public int GlobalSceneObjId { get; set; }
    }
}

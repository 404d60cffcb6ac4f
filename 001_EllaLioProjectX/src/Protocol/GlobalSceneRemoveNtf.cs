/*
 * Protobuf notification carrying only the unsigned object id of a global scene.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GlobalSceneRemoveNtf
    {
        [ProtoMember(1)]
        public uint GlobalSceneObjId { get; set; }
    }
}

/*
 * Pairs a scene camera name with a 32-bit object id for protobuf-net.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSceneCameraNameObjIdPair
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public uint ObjId { get; set; }
    }
}

/*
 * One move command: its type as an int, a target object id, a radius and a vector parameter, which
 * is null when not sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipMoveCmdInfo
    {
        [ProtoMember(1)]
        public int MoveCmdType { get; set; }

        [ProtoMember(2)]
        public uint RaduisParam { get; set; }

        [ProtoMember(3)]
        public uint TargetObjId { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble VectorParam { get; set; }
    }
}

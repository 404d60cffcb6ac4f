/*
 * Protobuf-net contract describing a scene process bar: uint start and end times, a type, a
 * message id, an NPC object id, an IsClear flag and a nested ProVectorDouble location.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceSceneProcessBarNtf
    {
        [ProtoMember(1)]
        public uint EndTime { get; set; }

        [ProtoMember(2)]
        public bool IsClear { get; set; }

        [ProtoMember(3)]
        public int MessageId { get; set; }

        [ProtoMember(4)]
        public uint NpcObjId { get; set; }

        [ProtoMember(5)]
        public uint StartTime { get; set; }

        [ProtoMember(6)]
        public int Type { get; set; }

        [ProtoMember(7)]
        public ProVectorDouble Location { get; set; }
    }
}

/*
 * Protobuf-net contract with a long EndTime, unlike its uint StartTime, plus an int type.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceSceneProcessBarUpdateNtf
    {
        [ProtoMember(1)]
        public long EndTime { get; set; }

        [ProtoMember(2)]
        public uint StartTime { get; set; }

        [ProtoMember(3)]
        public int Type { get; set; }
    }
}

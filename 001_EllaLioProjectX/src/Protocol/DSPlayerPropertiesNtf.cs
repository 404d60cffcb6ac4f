using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerPropertiesNtf
    {
        [ProtoMember(1)]
        public int FreeBasicProperties { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}

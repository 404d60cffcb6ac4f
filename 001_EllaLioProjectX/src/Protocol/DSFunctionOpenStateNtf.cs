using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSFunctionOpenStateNtf
    {
        [ProtoMember(1)]
        public int OpenState { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}

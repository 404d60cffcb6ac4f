using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientPropertiesValueNtf
    {
        [ProtoMember(1)]
        public int PropertyId { get; set; }
    }
}

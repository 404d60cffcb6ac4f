using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SystemAnnouncementNtf
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }
    }
}

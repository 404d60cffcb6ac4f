using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class UserGuideSaveGroup4CompletedAck
    {
        [ProtoMember(1)]
        public int GroupId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int StepId { get; set; }
    }
}

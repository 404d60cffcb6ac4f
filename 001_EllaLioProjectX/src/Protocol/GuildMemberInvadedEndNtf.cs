using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberInvadedEndNtf
    {
        [ProtoMember(1)]
        public int ManualQuestSceneInstanceId { get; set; }

        [ProtoMember(2)]
        public int ManualQuestSolarSystemId { get; set; }

        [ProtoMember(3)]
        public int SignalInstanceId { get; set; }
    }
}

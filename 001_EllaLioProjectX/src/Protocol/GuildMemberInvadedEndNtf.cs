/*
 * Protobuf notification with a manual quest scene instance id (uint), a manual quest solar system
 * id (int) and a signal instance id (ulong).
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberInvadedEndNtf
    {
        [ProtoMember(1)]
        public uint ManualQuestSceneInstanceId { get; set; }

        [ProtoMember(2)]
        public int ManualQuestSolarSystemId { get; set; }

        [ProtoMember(3)]
        public ulong SignalInstanceId { get; set; }
    }
}

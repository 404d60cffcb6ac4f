using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// How often the player has played one ActivityType.
    /// </summary>
    [ProtoContract]
    public class ProPlayerActivityInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }

        [ProtoMember(2)]
        public int PlayedCount { get; set; }
    }
}

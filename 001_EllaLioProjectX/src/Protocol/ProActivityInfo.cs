using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// An activity of the calendar: its ActivityType, whether it is open, and its time window
    /// (DateTime ticks).
    /// </summary>
    [ProtoContract]
    public class ProActivityInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }

        [ProtoMember(2)]
        public bool Available { get; set; }

        [ProtoMember(3)]
        public long StartTime { get; set; }

        [ProtoMember(4)]
        public long EndTime { get; set; }
    }
}

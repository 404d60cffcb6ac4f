using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice asking to leave a scene, with an IsForceLeave flag, an int LeaveReason and a uint
    /// SolarSystemTime.
    /// </summary>
    [ProtoContract]
    public class SceneLeaveRequestNtf
    {
        [ProtoMember(1)]
        public bool IsForceLeave { get; set; }

        [ProtoMember(2)]
        public int LeaveReason { get; set; }

        [ProtoMember(3)]
        public uint SolarSystemTime { get; set; }
    }
}

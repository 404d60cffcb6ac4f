/*
 * Holds the launch data for one unit: an int flag, a uint launch time and the unit's index.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBProcessSingleUnitLaunchInfo
    {
        [ProtoMember(1)]
        public int Flag { get; set; }

        [ProtoMember(2)]
        public uint LaunchTime { get; set; }

        [ProtoMember(3)]
        public int UnitIndex { get; set; }
    }
}

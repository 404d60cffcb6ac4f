/*
 * Wraps a defender drone launch and adds a double AttackRange, a field the fighter and sniper
 * wrappers lack.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventDroneDefenderLaunchProcess
    {
        [ProtoMember(1)]
        public double AttackRange { get; set; }

        [ProtoMember(2)]
        public ProLBSpaceProcessDroneLaunchInfo DroneDefenderLaunch { get; set; }
    }
}

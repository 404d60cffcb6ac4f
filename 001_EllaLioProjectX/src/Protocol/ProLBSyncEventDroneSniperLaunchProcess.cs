/*
 * Wraps the launch data of one sniper drone launch, with nothing added.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventDroneSniperLaunchProcess
    {
        [ProtoMember(1)]
        public ProLBSpaceProcessDroneLaunchInfo DroneSniperLaunch { get; set; }
    }
}

/*
 * Wraps the launch data of one fighter drone launch, with nothing added.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventDroneFighterLaunchProcess
    {
        [ProtoMember(1)]
        public ProLBSpaceProcessDroneLaunchInfo DroneFighterLaunch { get; set; }
    }
}

/*
 * Describes one super-missile bullet: the shared unit launch data in BaseInfo plus its own fly
 * time and target object id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBProcessSingleSuperMissileUnitLaunchInfo
    {
        [ProtoMember(1)]
        public int BulletFlyTime { get; set; }

        [ProtoMember(2)]
        public uint TargetObjId { get; set; }

        [ProtoMember(3)]
        public ProLBProcessSingleUnitLaunchInfo BaseInfo { get; set; }
    }
}

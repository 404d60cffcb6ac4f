/*
 * Names a killed target by its object id only.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventKillOtherTarget
    {
        [ProtoMember(1)]
        public uint KillTargetObjId { get; set; }
    }
}

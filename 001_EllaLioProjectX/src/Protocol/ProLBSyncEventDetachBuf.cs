/*
 * Names the buff to detach by its instance id only.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventDetachBuf
    {
        [ProtoMember(1)]
        public uint InstanceId { get; set; }
    }
}

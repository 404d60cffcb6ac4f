/*
 * Carries the single float value by which super energy is modified.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventSuperEnergyModify
    {
        [ProtoMember(1)]
        public float SuperEnergyModifyValue { get; set; }
    }
}

/*
 * Carries a single float energy value for an energy-setting event.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventSetEnergy
    {
        [ProtoMember(1)]
        public float EnergyValue { get; set; }
    }
}

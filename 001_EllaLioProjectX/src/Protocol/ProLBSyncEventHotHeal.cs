/*
 * Reports one heal tick from a buff, laid out like the damage tick: instance id, type and a float
 * amount.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventHotHeal
    {
        [ProtoMember(1)]
        public uint BufInstanceId { get; set; }

        [ProtoMember(2)]
        public int BufType { get; set; }

        [ProtoMember(3)]
        public float HealValue { get; set; }
    }
}

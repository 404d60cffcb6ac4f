/*
 * Protobuf message holding one integer, Index, as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ActivityVitalityGetRewardReq
    {
        [ProtoMember(1)]
        public int Index { get; set; }
    }
}

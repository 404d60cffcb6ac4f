/*
 * Protobuf message with a single int, StepId, at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class UserGuideStepCompletedNtf
    {
        [ProtoMember(1)]
        public int StepId { get; set; }
    }
}

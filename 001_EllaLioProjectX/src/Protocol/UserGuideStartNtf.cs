/*
 * Protobuf message holding only StepId, an int at field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class UserGuideStartNtf
    {
        [ProtoMember(1)]
        public int StepId { get; set; }
    }
}

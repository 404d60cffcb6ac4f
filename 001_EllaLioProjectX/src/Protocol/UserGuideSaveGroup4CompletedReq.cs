/*
 * Protobuf message with two ints, GroupId at tag 1 and StepId at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class UserGuideSaveGroup4CompletedReq
    {
        [ProtoMember(1)]
        public int GroupId { get; set; }

        [ProtoMember(2)]
        public int StepId { get; set; }
    }
}

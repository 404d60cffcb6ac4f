/*
 * Pairs a quest environment's instance id with its type id as a two-field protobuf-net message.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProQuestEnvirmentInfo
    {
        [ProtoMember(1)]
        public int EnvInstanceId { get; set; }

        [ProtoMember(2)]
        public int EnvTypeId { get; set; }
    }
}

/*
 * Protobuf-net notice naming one signal by its 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SignalRemoveNtf
    {
        [ProtoMember(1)]
        public ulong SignalInstanceId { get; set; }
    }
}

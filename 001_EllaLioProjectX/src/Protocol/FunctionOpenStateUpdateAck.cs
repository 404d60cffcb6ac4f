/*
 * Protobuf contract carrying a single integer FunctionType under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FunctionOpenStateUpdateAck
    {
        [ProtoMember(1)]
        public int FunctionType { get; set; }
    }
}

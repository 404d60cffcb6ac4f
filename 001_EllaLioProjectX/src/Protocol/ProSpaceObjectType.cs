/*
 * Space object kinds as a protobuf enum, with DropBox as value 0.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProSpaceObjectType
    {
        DropBox = 0,
    }
}

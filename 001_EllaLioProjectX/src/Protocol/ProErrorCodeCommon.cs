using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public enum ProErrorCodeCommon
    {
    }
}

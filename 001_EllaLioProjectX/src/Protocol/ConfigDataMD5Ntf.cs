using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ConfigDataMD5Ntf
    {
    }
}

using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainShipViewInfo
    {
        [ProtoMember(1)]
        public int CreateEffectType { get; set; }
    }
}

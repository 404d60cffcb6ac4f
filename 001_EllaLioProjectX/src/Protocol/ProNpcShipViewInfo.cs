using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcShipViewInfo
    {
        [ProtoMember(1)]
        public int CreateEffectType { get; set; }
    }
}

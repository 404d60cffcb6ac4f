using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HangarShipSetAmmoReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }
    }
}

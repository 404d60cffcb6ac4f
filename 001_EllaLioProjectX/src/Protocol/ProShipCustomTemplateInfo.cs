using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipCustomTemplateInfo
    {
        [ProtoMember(1)]
        public bool CanBeDelete { get; set; }

        [ProtoMember(2)]
        public int Index { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int ShipConfId { get; set; }
    }
}

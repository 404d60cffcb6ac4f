/*
 * Protobuf-net reply with an int result, a star field id, and separate static and dynamic version
 * numbers. It also carries matching static and dynamic info objects, either of which stays null
 * when left out.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class StarMapGuildOccupyInfoAck
    {
        [ProtoMember(1)]
        public int CurrDynamicVersion { get; set; }

        [ProtoMember(2)]
        public int CurrStaticVersion { get; set; }

        [ProtoMember(3)]
        public ProStarMapGuildOccupyDynamicInfo DynamicInfo { get; set; }

        [ProtoMember(4)]
        public int Result { get; set; }

        [ProtoMember(5)]
        public int StarFieldId { get; set; }

        [ProtoMember(6)]
        public ProStarMapGuildOccupyStaticInfo StaticInfo { get; set; }
    }
}

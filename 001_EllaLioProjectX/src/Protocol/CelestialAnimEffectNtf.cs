/*
 * Holds an effect type plus two unsigned 32-bit ids, GDBId and ShipObjId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CelestialAnimEffectNtf
    {
        [ProtoMember(1)]
        public int EffectType { get; set; }

        [ProtoMember(2)]
        public uint GDBId { get; set; }

        [ProtoMember(3)]
        public uint ShipObjId { get; set; }
    }
}

/*
 * Protobuf-net message with two nested ProVectorDouble values, Location and Rotation, and a double
 * SpeedValue at tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProBaseMoveStateSnapshot
    {
        [ProtoMember(1)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(2)]
        public ProVectorDouble Rotation { get; set; }

        [ProtoMember(3)]
        public double SpeedValue { get; set; }
    }
}

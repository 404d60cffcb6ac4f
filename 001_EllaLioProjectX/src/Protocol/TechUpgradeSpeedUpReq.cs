/*
 * Protobuf message with TechId plus SpeedUpItemId and SpeedUpItemCount, three ints at tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeSpeedUpReq
    {
        [ProtoMember(1)]
        public int TechId { get; set; }

        [ProtoMember(2)]
        public int SpeedUpItemId { get; set; }

        [ProtoMember(3)]
        public int SpeedUpItemCount { get; set; }
    }
}

/*
 * Records one offline buff by its config id, with its life end time as a long.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProOffLineBufInfo
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public long LifeEndTime { get; set; }
    }
}

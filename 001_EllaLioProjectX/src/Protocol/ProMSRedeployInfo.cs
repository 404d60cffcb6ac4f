/*
 * Holds a redeploy: destination solar system and station, start time, and the current charging end
 * time kept alongside the original one as separate long values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProMSRedeployInfo
    {
        [ProtoMember(1)]
        public long RedeployChargingEndTime { get; set; }

        [ProtoMember(2)]
        public long RedeployChargingOriginalEndTime { get; set; }

        [ProtoMember(3)]
        public int RedeployDestSolarsystemId { get; set; }

        [ProtoMember(4)]
        public int RedeployDestStationId { get; set; }

        [ProtoMember(5)]
        public long RedeployStartTime { get; set; }
    }
}

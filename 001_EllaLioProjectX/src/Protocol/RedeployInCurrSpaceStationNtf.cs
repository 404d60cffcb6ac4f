using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Notice naming a SolarSystemId and SpaceStationId pair, the same two fields RedployStartReq
    /// sends.
    /// </summary>
    [ProtoContract]
    public class RedeployInCurrSpaceStationNtf
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }

        [ProtoMember(2)]
        public int SpaceStationId { get; set; }
    }
}

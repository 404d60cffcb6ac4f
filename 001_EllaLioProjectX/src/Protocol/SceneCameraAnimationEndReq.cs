/*
 * Request marking the end of a scene camera animation, given by type and ConfigId.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SceneCameraAnimationEndReq
    {
        [ProtoMember(1)]
        public int SceneCameraAnimationType { get; set; }

        [ProtoMember(2)]
        public int ConfigId { get; set; }
    }
}

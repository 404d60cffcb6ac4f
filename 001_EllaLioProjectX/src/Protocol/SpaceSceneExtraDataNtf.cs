/*
 * Protobuf-net notice giving a scene instance id and a list of guild building extra data, empty by
 * default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SpaceSceneExtraDataNtf
    {
        [ProtoMember(1)]
        public List<ProSceneGuildBuildingExtraDataInfo> BuildingList { get; set; } = new List<ProSceneGuildBuildingExtraDataInfo>();

        [ProtoMember(2)]
        public int SceneInstanceId { get; set; }
    }
}

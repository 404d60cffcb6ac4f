/*
 * Protobuf-net message of nine fields: an IsEnter flag, a uint SceneInstanceId and an int SceneId,
 * three int Relative quest instance, quest and signal ids, a SolarSystemId, a PvpEnable flag, and
 * an int RelativeCtxParamList that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerSceneEnterLeaveNtf
    {
        [ProtoMember(1)]
        public bool IsEnter { get; set; }

        [ProtoMember(2)]
        public uint SceneInstanceId { get; set; }

        [ProtoMember(3)]
        public int SceneId { get; set; }

        [ProtoMember(4)]
        public int RelativeQuestInstanceId { get; set; }

        [ProtoMember(5)]
        public int RelativeQuestId { get; set; }

        [ProtoMember(6)]
        public int SolarSystemId { get; set; }

        [ProtoMember(7)]
        public int RelativeSignalId { get; set; }

        [ProtoMember(8)]
        public bool PvpEnable { get; set; }

        [ProtoMember(9)]
        public List<int> RelativeCtxParamList { get; set; } = new List<int>();
    }
}

/*
 * Protobuf-net message with an int ActivityPoint, a list of ProPlayerActivityInfo and an int
 * Vitality at tags 1 to 3; the list starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerActivityInfoNtf
    {
        [ProtoMember(1)]
        public int ActivityPoint { get; set; }

        [ProtoMember(2)]
        public List<ProPlayerActivityInfo> PlayerActivityList { get; set; } = new List<ProPlayerActivityInfo>();

        [ProtoMember(3)]
        public int Vitality { get; set; }
    }
}

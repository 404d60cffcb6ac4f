using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// VersionList holds, index by index, the version of each player's info the client has (0 for
    /// none), so the server leaves out the ones that have not changed.
    /// </summary>
    [ProtoContract]
    public class PlayerSimpleInfoGetReq
    {
        [ProtoMember(1)]
        public List<string> GameUserIdList { get; set; } = new List<string>();

        [ProtoMember(2)]
        public List<int> VersionList { get; set; } = new List<int>();
    }
}

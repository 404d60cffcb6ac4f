/*
 * Starts a development project by id and sends a list of ProItemInfo records with it.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DevelopmentProjectStartReq
    {
        [ProtoMember(1)]
        public List<ProItemInfo> ItemInfos { get; set; } = new List<ProItemInfo>();

        [ProtoMember(2)]
        public int ProjectID { get; set; }
    }
}

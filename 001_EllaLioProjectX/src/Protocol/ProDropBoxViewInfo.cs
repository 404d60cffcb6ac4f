using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDropBoxViewInfo
    {
        [ProtoMember(1)]
        public List<ProSimpleItemInfoWithCount> DropItemList { get; set; } = new List<ProSimpleItemInfoWithCount>();
    }
}

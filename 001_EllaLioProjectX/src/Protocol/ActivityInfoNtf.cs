/*
 * Protobuf message whose field 1 carries the activity list, initialised empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ActivityInfoNtf
    {
        [ProtoMember(1)]
        public List<ProActivityInfo> ActivityList { get; set; } = new List<ProActivityInfo>();
    }
}

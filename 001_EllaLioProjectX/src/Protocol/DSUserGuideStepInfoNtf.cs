/*
 * User guide progress as a list of completed group ints, plus a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSUserGuideStepInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public List<int> CompletedGroupList { get; set; } = new List<int>();
    }
}

/*
 * Holds a list of ProKillRecordInfo with an int StartIndex and a Version. Because the list starts
 * empty, an instance that carries no records still has a non-null list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDSKillRecordInfo
    {
        [ProtoMember(1)]
        public List<ProKillRecordInfo> KillRecordList { get; set; } = new List<ProKillRecordInfo>();

        [ProtoMember(2)]
        public int StartIndex { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}

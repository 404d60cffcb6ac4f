/*
 * Describes one NPC dialog: its id, its option list, an optional replacement NPC given as a
 * ProNpcDNId, and format-string parameters. Both lists start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcDialogInfo
    {
        [ProtoMember(1)]
        public int DialogId { get; set; }

        [ProtoMember(2)]
        public List<ProNpcDialogOptInfo> OptList { get; set; } = new List<ProNpcDialogOptInfo>();

        [ProtoMember(3)]
        public ProNpcDNId ReplaceNpc { get; set; }

        [ProtoMember(4)]
        public List<ProFormatStringParamInfo> FormatStrParamList { get; set; } = new List<ProFormatStringParamInfo>();
    }
}

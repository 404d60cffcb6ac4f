/*
 * Custom ship template records plus a Version; because the list starts empty, an absent tag 1
 * reads back as no templates.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSShipCustomTemplateNtf
    {
        [ProtoMember(1)]
        public List<ProShipCustomTemplateInfo> TemplateList { get; set; } = new List<ProShipCustomTemplateInfo>();

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}

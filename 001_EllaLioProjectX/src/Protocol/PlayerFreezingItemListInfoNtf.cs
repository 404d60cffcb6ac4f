/*
 * Protobuf-net message holding a list of ProFreezingItemInfo under tag 1, initialised empty rather
 * than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerFreezingItemListInfoNtf
    {
        [ProtoMember(1)]
        public List<ProFreezingItemInfo> InfoList { get; set; } = new List<ProFreezingItemInfo>();
    }
}

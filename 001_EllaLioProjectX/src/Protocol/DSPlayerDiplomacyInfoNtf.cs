/*
 * Diplomacy notification holding nothing but a Version number at tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerDiplomacyInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}

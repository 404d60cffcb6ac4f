/*
 * Carries a single ExpAdd amount as a signed int.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class BattlePassExpAddNtf
    {
        [ProtoMember(1)]
        public int ExpAdd { get; set; }
    }
}

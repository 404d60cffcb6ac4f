/*
 * Carries only a captain's current ship and level, both ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProHiredCaptainSimpleDynamicInfo
    {
        [ProtoMember(1)]
        public int CurrShip { get; set; }

        [ProtoMember(2)]
        public int Level { get; set; }
    }
}

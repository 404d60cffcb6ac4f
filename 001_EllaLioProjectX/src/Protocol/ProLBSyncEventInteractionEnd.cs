/*
 * Ends an interaction with an int stop reason. Armor, energy and shield are nullable floats, so a
 * value that was not sent stays null rather than reading as 0.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventInteractionEnd
    {
        [ProtoMember(1)]
        public float? CurrArmor { get; set; }

        [ProtoMember(2)]
        public float? CurrEnergy { get; set; }

        [ProtoMember(3)]
        public float? CurrShield { get; set; }

        [ProtoMember(4)]
        public int StopReason { get; set; }
    }
}

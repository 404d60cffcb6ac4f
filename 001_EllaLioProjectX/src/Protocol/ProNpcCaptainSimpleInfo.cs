/*
 * Summarises an NPC captain: a ulong instance id, first and last name ids, grand faction, and the
 * id of the ship the captain currently has.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcCaptainSimpleInfo
    {
        [ProtoMember(1)]
        public int CurrShipId { get; set; }

        [ProtoMember(2)]
        public int FirstNameId { get; set; }

        [ProtoMember(3)]
        public int GrandFaction { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        [ProtoMember(5)]
        public int LastNameId { get; set; }
    }
}

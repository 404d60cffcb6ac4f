using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// A command of the player's ship in a fight, by OperationType (ProFightOperationType): the
    /// weapon or equipment group and slot it works on, its target, and for the fire control
    /// handed to the AI whether that is switched on.
    /// </summary>
    [ProtoContract]
    public class FightOperationCmdReq
    {
        [ProtoMember(1)]
        public int OperationType { get; set; }

        [ProtoMember(2)]
        public int GroupIndex { get; set; }

        [ProtoMember(3)]
        public uint TargetObjId { get; set; }

        [ProtoMember(4)]
        public int SlotType { get; set; }

        [ProtoMember(5)]
        public bool IsEnable { get; set; }
    }
}

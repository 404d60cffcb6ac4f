/*
 * Describes one flag ship: config id, name, int state, a uint FuelCurr that cannot go below zero,
 * and its low-slot groups as a ProShipSlotGroupInfo list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProFlagShipInfo
    {
        [ProtoMember(1)]
        public int FlagShipConfId { get; set; }

        [ProtoMember(2)]
        public string FlagShipName { get; set; }

        [ProtoMember(3)]
        public int FlagShipState { get; set; }

        [ProtoMember(4)]
        public uint FuelCurr { get; set; }

        [ProtoMember(5)]
        public List<ProShipSlotGroupInfo> FlagShipLowSlotList { get; set; } = new List<ProShipSlotGroupInfo>();
    }
}

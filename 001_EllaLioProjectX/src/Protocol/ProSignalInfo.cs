/*
 * One signal instance in space: its config id, type, 64-bit instance id, solar system, location,
 * expiry time and a list of integer parameters that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSignalInfo
    {
        [ProtoMember(1)]
        public int ConfId { get; set; }

        [ProtoMember(2)]
        public long ExpiryTime { get; set; }

        [ProtoMember(3)]
        public ulong InstanceId { get; set; }

        [ProtoMember(4)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(5)]
        public int SolarSystemId { get; set; }

        [ProtoMember(6)]
        public int Type { get; set; }

        [ProtoMember(7)]
        public List<int> ParamList { get; set; } = new List<int>();
    }
}

/*
 * Carries an animation effect id, an integer OpenParam, and a start and end time as uint values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventAnimEffect
    {
        [ProtoMember(1)]
        public int Effect { get; set; }

        [ProtoMember(2)]
        public uint EndTime { get; set; }

        [ProtoMember(3)]
        public int OpenParam { get; set; }

        [ProtoMember(4)]
        public uint StartTime { get; set; }
    }
}

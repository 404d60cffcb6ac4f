/*
 * Carries one purchase log entry: type, operator job and name, added-up, rest and completed
 * counts, and a time.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildPurchaseLogInfo
    {
        [ProtoMember(1)]
        public int Type { get; set; }

        [ProtoMember(2)]
        public int OperatorJob { get; set; }

        [ProtoMember(3)]
        public string OperatorName { get; set; }

        /// <summary>
        /// AddUpCount, RestCount and CompletedCount are separate longs; nothing here derives one
        /// from another.
        /// </summary>
        [ProtoMember(4)]
        public long AddUpCount { get; set; }

        [ProtoMember(5)]
        public long RestCount { get; set; }

        [ProtoMember(6)]
        public long Time { get; set; }

        [ProtoMember(7)]
        public long CompletedCount { get; set; }
    }
}

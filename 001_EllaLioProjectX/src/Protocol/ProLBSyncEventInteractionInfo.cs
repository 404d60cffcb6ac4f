/*
 * Describes a scene interaction: flag, message, template id and type as ints, plus OptTime, Range
 * and SinglePlayerIteractionCountMax as uint values.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProLBSyncEventInteractionInfo
    {
        [ProtoMember(1)]
        public int Flag { get; set; }

        [ProtoMember(2)]
        public int InteractionMessage { get; set; }

        [ProtoMember(3)]
        public int InteractionTemplateId { get; set; }

        [ProtoMember(4)]
        public int InteractionType { get; set; }

        [ProtoMember(5)]
        public uint OptTime { get; set; }

        [ProtoMember(6)]
        public uint Range { get; set; }

        [ProtoMember(7)]
        public uint SinglePlayerIteractionCountMax { get; set; }

        /// <summary>
        /// MessageId at tag 8 is a separate field from InteractionMessage at tag 2.
        /// </summary>
        [ProtoMember(8)]
        public int MessageId { get; set; }
    }
}

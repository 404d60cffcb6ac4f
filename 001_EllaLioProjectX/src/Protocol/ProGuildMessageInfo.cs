/*
 * Describes one guild message: content, the deleting admin's id and name, an instance id, the
 * poster's identity in both flat and nested form, a time, a delete flag and a nested guild
 * summary.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildMessageInfo
    {
        [ProtoMember(1)]
        public string Content { get; set; }

        [ProtoMember(2)]
        public string DeleteAdminGameUserId { get; set; }

        [ProtoMember(3)]
        public string DeleteAdminName { get; set; }

        [ProtoMember(4)]
        public ulong InstanceId { get; set; }

        /// <summary>
        /// PlayerGuildId (uint) and PlayerGuildInfo (nested, field 11) are separate fields; nothing
        /// here checks that they agree.
        /// </summary>
        [ProtoMember(5)]
        public uint PlayerGuildId { get; set; }

        /// <summary>
        /// PlayerName and PlayerUserId are sent as flat strings beside PlayerSimpleInfo, so the
        /// message decodes even when the summary is null.
        /// </summary>
        [ProtoMember(6)]
        public string PlayerName { get; set; }

        [ProtoMember(7)]
        public ProPlayerSimplestInfo PlayerSimpleInfo { get; set; }

        [ProtoMember(8)]
        public string PlayerUserId { get; set; }

        [ProtoMember(9)]
        public long Time { get; set; }

        /// <summary>
        /// A bool flag sent beside the admin strings; nothing here requires both to be set
        /// together.
        /// </summary>
        [ProtoMember(10)]
        public bool Delete { get; set; }

        [ProtoMember(11)]
        public ProGuildSimplestInfo PlayerGuildInfo { get; set; }
    }
}

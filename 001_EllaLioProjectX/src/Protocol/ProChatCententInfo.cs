/*
 * Protobuf-net message of twenty fields. It holds a nested ProPlayerSimplestInfo, a Text string
 * and an int StringId, a ulong InstanceId, voice bytes with int length, frequency and sample
 * length, a SolarSystemId with double X, Y and Z, int item type and config ids, and the player's
 * name, id, team and guild details.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProChatCententInfo
    {
        [ProtoMember(1)]
        public ProPlayerSimplestInfo ChatContentPlayer { get; set; }
        [ProtoMember(2)]
        public string Text { get; set; }
        [ProtoMember(3)]
        public int StringId { get; set; }
        [ProtoMember(4)]
        public ulong InstanceId { get; set; }
        /// <summary>
        /// Raw bytes sent as one length-delimited field; the array stays null unless set, and a
        /// null array is left off the wire.
        /// </summary>
        [ProtoMember(5)]
        public byte[] Voice { get; set; }
        [ProtoMember(6)]
        public int VoiceLength { get; set; }
        [ProtoMember(7)]
        public int AudioFrequency { get; set; }
        [ProtoMember(8)]
        public int SampleLength { get; set; }
        [ProtoMember(9)]
        public int SolarSystemId { get; set; }
        [ProtoMember(10)]
        public double LocationX { get; set; }
        [ProtoMember(11)]
        public double LocationY { get; set; }
        [ProtoMember(12)]
        public double LocationZ { get; set; }
        [ProtoMember(13)]
        public int ItemType { get; set; }
        [ProtoMember(14)]
        public int ConfigId { get; set; }
        /// <summary>
        /// The player's name and id also sit here as plain strings, besides the nested
        /// ChatContentPlayer at tag 1.
        /// </summary>
        [ProtoMember(15)]
        public string PlayerName { get; set; }
        [ProtoMember(16)]
        public string PlayerGameUserId { get; set; }
        [ProtoMember(17)]
        public uint TeamInstanceId { get; set; }
        [ProtoMember(18)]
        public uint GuildId { get; set; }
        [ProtoMember(19)]
        public string GuildName { get; set; }
        [ProtoMember(20)]
        public string GuildCodeName { get; set; }
    }
}

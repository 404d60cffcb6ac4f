/*
 * Carries one voice chat clip as a protobuf-net message: raw bytes in Voice, plus int
 * AudioFrequency, AudioSampleLength and VoiceLenth values, keyed by field numbers 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProChatContentVoice
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int AudioFrequency { get; set; }

        [ProtoMember(3)]
        public int AudioSampleLength { get; set; }

        [ProtoMember(4)]
        public byte[] Voice { get; set; }

        [ProtoMember(5)]
        public int VoiceLenth { get; set; }
    }
}

using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// A parameter of a format string: which one it is and up to three strings.
    /// </summary>
    [ProtoContract]
    public class ProFormatStringParamInfo
    {
        [ProtoMember(1)]
        public int Index { get; set; }

        [ProtoMember(2)]
        public string P1 { get; set; }

        [ProtoMember(3)]
        public string P2 { get; set; }

        [ProtoMember(4)]
        public string P3 { get; set; }
    }
}

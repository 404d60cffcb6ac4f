using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// RankingListType is a RankingListType; the server answers with the first QueryTopNum entries.
    /// </summary>
    [ProtoContract]
    public class RankingListInfoQueryReq
    {
        [ProtoMember(1)]
        public int RankingListType { get; set; }

        [ProtoMember(2)]
        public int QueryTopNum { get; set; }
    }
}

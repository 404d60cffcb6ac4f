/*
 * Request with a QuestInstanceId and an int CurrencyList that starts empty and so is never null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestPuzzleGameCompelteReq
    {
        [ProtoMember(1)]
        public int QuestInstanceId { get; set; }

        [ProtoMember(2)]
        public List<int> CurrencyList { get; set; } = new List<int>();
    }
}

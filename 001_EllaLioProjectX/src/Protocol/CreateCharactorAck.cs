/*
 * Carries only the Result code of a character creation.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CreateCharactorAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}

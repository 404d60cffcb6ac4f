namespace ProtoBuf
{
    /// <summary>
    /// The message read in place of one whose type the client does not know (and no extension
    /// names): a contract with no members, so reading it skips every field of the message.
    /// </summary>
    [ProtoContract]
    public class DummyType
    {
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Marks what can attach a buf: a ship or other space target. Bufs keep their source only to
    /// tell where they came from, so the marker asks for no members; holders cast it to
    /// ILBSpaceTarget when they need more.
    /// </summary>
    public interface ILBBufSource
    {
    }
}

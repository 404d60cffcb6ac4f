namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A scroll list item that reports clicks: it is filled by index as it scrolls into view and
    /// tells its list when it is clicked.
    /// </summary>
    public interface IClickableScrollItem : IClickable, IScrollItem
    {
    }
}

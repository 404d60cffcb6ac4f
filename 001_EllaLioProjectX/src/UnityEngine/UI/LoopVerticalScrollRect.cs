namespace UnityEngine.UI
{
    /// <summary>
    /// A loop scroll list that scrolls up and down; item 0 is at the top.
    /// </summary>
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override int ScrollAxis
        {
            get { return 1; }
        }
    }
}

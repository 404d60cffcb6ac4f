namespace UnityEngine.UI
{
    /// <summary>
    /// A loop scroll list that scrolls left and right; item 0 is at the left.
    /// </summary>
    public class LoopHorizontalScrollRect : LoopScrollRect
    {
        protected override int ScrollAxis
        {
            get { return 0; }
        }
    }
}

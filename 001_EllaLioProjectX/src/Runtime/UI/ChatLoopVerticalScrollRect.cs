using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The loop scroll list of the chat window (the component its scroll view carries): the
    /// vertical loop list, whose cells the chat window refills from the newest message up.
    /// </summary>
    public class ChatLoopVerticalScrollRect : LoopVerticalScrollRect
    {
    }
}

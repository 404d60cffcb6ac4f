using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The message prompt page that a task puts on its tip layer; it holds the page's bound
    /// fields and adds no behaviour of its own.
    /// </summary>
    public class PromptTipUIController : UIControllerBase
    {
    }
}

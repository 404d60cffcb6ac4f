/*
 * A message box controller whose IsAutoInitLocalized override always returns false.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    public class MsgBoxForEntryUIController : MsgBoxUIController
    {
        protected override bool IsAutoInitLocalized() { return false; }
    }
}

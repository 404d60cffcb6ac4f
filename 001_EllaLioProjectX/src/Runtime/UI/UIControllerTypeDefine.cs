using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The controller types that task descriptors name, by assembly and full name.
    /// </summary>
    public static class UIControllerTypeDefine
    {
        public static readonly TypeDNName InvasionNotificationUIController =
            new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.InvasionNotificationUIController");
    }
}

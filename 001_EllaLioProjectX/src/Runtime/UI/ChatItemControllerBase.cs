/*
 * Gives chat item controllers a public ChatInfo field and a shared constant prefab name string.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatItemControllerBase : UIControllerBase
    {
        public ChatInfo m_chatInfo;

        public const string m_commonItemPrefabName = "CommonCaptainUIPrefab";
    }
}

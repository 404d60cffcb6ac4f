using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A wormhole of the solar system star map's list that the player has not scanned yet: it
    /// shows only that a wormhole is there, under the name its item carries.
    /// </summary>
    public class UnknownWormholeMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_wormholeNameText;

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.UnknownWormhole;
        }

        public override string GetMenuItemName()
        {
            return m_wormholeNameText.text;
        }
    }
}

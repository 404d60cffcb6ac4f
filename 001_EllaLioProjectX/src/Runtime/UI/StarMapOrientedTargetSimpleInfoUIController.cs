/*
 * Displays a star map target's name and icon, and toggles that display between the "Show" and
 * "Hide" states of its state controller. SetTargetItemInfo only writes the text and sprite, so
 * content and visibility can be changed independently and in either order.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapOrientedTargetSimpleInfoUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        CommonUIStateController m_uiStateController;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_targetItemText;

        [AutoBind("./NameBGImage", AutoBindAttribute.InitState.NotInit, false)]
        Image m_targetItemIcon;

        public void SetTargetItemInfo(string itemName,Sprite itemIcon)
        {
            m_targetItemText.text = itemName;
            m_targetItemIcon.sprite = itemIcon;
        }

        public void ShowOrHideTargetItemInfoUI(bool show)
        {
            // True applies "Show" and false applies "Hide"; the state is reapplied on every call,
            // even when it is already current.
            if (show)
            {
                m_uiStateController.SetToUIStateExtra("Show", false, false, null);
            }
            else
            {
                m_uiStateController.SetToUIStateExtra("Hide", false, false, null);
            }
        }
    }
}

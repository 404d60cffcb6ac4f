/*
 * Shows the player ID text of the ID window and exposes its copy and confirm buttons, whose click
 * listeners PlayerIDUITask attaches by field name.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PlayerIDUIController : UIControllerBase
    {
        [AutoBind("./TextGroup/IDText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_playerIdText;

        [AutoBind("./Buttons/IDButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_copyButton;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_determineButton;


        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base call so that base binding completion already sees
            // localized strings enabled.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SetPlayerID(string str)
        {
            m_playerIdText.text = str;
        }
    }
}

/*
 * Controller for a hint box that shows a recommended grade and offers confirm and cancel buttons.
 * It sets the grade text and builds the show or close effect for the root state controller. The
 * caller plays that effect and wires the exposed buttons.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WormholeGradeHintBoxUIController : UIControllerBase
    {
        public void SetRecommendGrade(string grade)
        {
            // A null or empty grade leaves whatever text was there before.
            if (!string.IsNullOrEmpty(grade))
            {
                this.m_gradeText.text = grade;
            }
        }

        public UIPlayingEffectInfo CreateShowOrCloseUIEffectInfo(bool isShow)
        {
            // The effect drives the root state controller to its "Show" or "Close" state for the
            // caller to play.
            return new UIPlayingEffectInfo(this.m_windowStateCtrl, isShow ? "Show" : "Close", false, false);
        }

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_goOnButton;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_returnButton;

        [AutoBind("./BGImages/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_titleText;

        [AutoBind("./TextGroup/Text2", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_gradeText;
    }
}

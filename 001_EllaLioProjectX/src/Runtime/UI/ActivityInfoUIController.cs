/*
 * Holds the bound parts of the activity screen and turns a few values into what they show. After
 * binding, clicks on the explain button and the background button become the events
 * EventOnDailyExpExplainButtonClick and EventOnBackGroundClick for a caller to handle. The two
 * Get...Process methods wrap the "Show"/"Close" states of the panel and its explore part into
 * processes that a caller runs. UpdateDailyExp fills the experience bar, and UpdateDailyExpTips
 * fills and opens the explanation tip.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The frame of the activity screen: the panel and its explore part, the daily experience
    /// bar with its explanation tip, and the activity list, detail and vitality panels that the
    /// task hands over once they are made.
    /// </summary>
    public class ActivityInfoUIController : UIControllerBase
    {
        /// <summary>
        /// AutoBind paths are relative to this object; "./" binds the state controller on the root
        /// itself.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_panelRoot;
        [AutoBind("./Panel/ExplorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_explorePanelStateCtrl;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroundButton;
        [AutoBind("./Panel/DailyExp/ExpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DailyExpText;
        [AutoBind("./Panel/DailyExp/ExpProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image DailyExpProgressBar;
        [AutoBind("./Panel/DailyExp/ServerLevelBonus", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ServerLevelBonusGo;
        [AutoBind("./Panel/DailyExp/AFKExp", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AFKExpGo;
        [AutoBind("./Panel/DailyExp/ExplainButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DailyExpExplainButton;
        [AutoBind("./Panel/DailyExp/TipsGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DailyExpTipsGroup;
        /// <summary>
        /// Same TipsGroup object as DailyExpTipsGroup, bound here for the state controller that
        /// plays the tip's open state.
        /// </summary>
        [AutoBind("./Panel/DailyExp/TipsGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DailyExpCommonUIStateController;
        [AutoBind("./Panel/DailyExp/TipsGroup/MaxLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DailyExpTipsMaxLevelText;
        [AutoBind("./Panel/DailyExp/TipsGroup/ServerLevelFactorText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DailyExpTipsServerLevelFactorText;
        [AutoBind("./Panel/DailyExp/TipsGroup/AFKExpText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DailyExpTipsAFKExpText;

        /// <summary>
        /// These three are not bound from the prefab, so they stay null until assigned from
        /// outside.
        /// </summary>
        public ActivityToggleListUIController ActivityListCtrl;
        public ActivityDetailInfoUIController ActivityDetailInfoCtrl;
        public ActivityVitalityPanelUIController ActivityVitalityPanelCtrl;

        public event Action EventOnDailyExpExplainButtonClick;
        /// <summary>
        /// The handler receives an Action argument, but the background click below always passes
        /// null.
        /// </summary>
        public event Action<Action> EventOnBackGroundClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Listeners are added once, after binding, so the events can be subscribed or replaced
            // later without touching the buttons.
            DailyExpExplainButton.onClick.AddListener(() =>
            {
                if (EventOnDailyExpExplainButtonClick != null)
                {
                    EventOnDailyExpExplainButtonClick();
                }
            });
            BackGroundButton.onClick.AddListener(() =>
            {
                if (EventOnBackGroundClick != null)
                {
                    EventOnBackGroundClick(null);
                }
            });
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            // A single effect info run in parallel mode; isImmediate skips the transition.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? "Show" : "Close", isImmediate, true));
        }

        public CommonUIStateEffectProcess GetExplorePanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_explorePanelStateCtrl, isShow ? "Show" : "Close", isImmediate, true));
        }

        public void SetPanelPosition(Vector3 position)
        {
            // World position, since it sets position rather than a local or anchored one.
            m_panelRoot.position = position;
        }

        /// <summary>
        /// The experience gained today against today's limit; the marks show whether the server
        /// level raises the limit and whether idle experience is waiting.
        /// </summary>
        public void UpdateDailyExp(long achievedExp, long expLimit, bool hasServerLevelBonus, bool hasAFKExp)
        {
            DailyExpText.text = string.Format("{0}/{1}", achievedExp, expLimit);
            // A zero or negative limit shows a full bar instead of dividing by zero. E.g. 300 of
            // 1200 gives 0.25, and 1500 of 1200 is clamped to 1.
            DailyExpProgressBar.fillAmount = expLimit > 0 ? Mathf.Clamp01((float)achievedExp / expLimit) : 1f;
            ServerLevelBonusGo.SetActive(hasServerLevelBonus);
            AFKExpGo.SetActive(hasAFKExp);
        }

        /// <summary>
        /// Opens the explanation: the highest character level, the server level bonus as a
        /// percentage, and the idle experience against its limit.
        /// </summary>
        public void UpdateDailyExpTips(int maxLevel, float serverLevelFactor, long afkExp, float afkExpLimit)
        {
            DailyExpTipsGroup.SetActive(true);
            DailyExpTipsMaxLevelText.text = maxLevel.ToString();
            // E.g. a factor of 0.25 shows "+25%"; the product is rounded to a whole percent.
            DailyExpTipsServerLevelFactorText.text = string.Format("+{0}%", Mathf.RoundToInt(serverLevelFactor * 100f));
            // The limit is a float shown cast to long, so any fraction is dropped: 999.9 shows as
            // 999.
            DailyExpTipsAFKExpText.text = string.Format("{0}/{1}", afkExp, (long)afkExpLimit);
            // The state is set after the texts are filled, so the tip opens showing the current
            // values.
            DailyExpCommonUIStateController.SetToUIStateExtra("PanelOpen", false, true, null);
        }
    }
}

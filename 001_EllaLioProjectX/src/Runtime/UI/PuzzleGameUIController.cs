using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The star data puzzle screen: how well the pieces match, the lock and assist buttons with
    /// the assist's price (which rises with each use), the completed state and the panel naming
    /// the solar system that the solved puzzle points at.
    /// </summary>
    public class PuzzleGameUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backGroundButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./LockButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_lockButton;
        [AutoBind("./LockButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_lockButtonStateCtrl;
        [AutoBind("./AssistButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_assistButton;
        [AutoBind("./AssistButton/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_assistMoneyText;
        [AutoBind("./HintGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_hintStateCtrl;
        [AutoBind("./MatchingRate/RateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_matchingRateText;
        [AutoBind("./MatchingRate/RateImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_matchingRateImage;
        [AutoBind("./MatchingRate", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_completeStateCtrl;
        [AutoBind("./SolarSystemNamePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_solarSystemNamePanelStateCtrl;
        [AutoBind("./SolarSystemNamePanel/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemNameText;
        [AutoBind("./SolarSystemNamePanel/LineImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_lineImage;

        private int m_assistMoney;

        public void SetLockButtonState(bool isLock)
        {
            m_lockButtonStateCtrl.SetToUIStateExtra(isLock ? "Lock" : "Unlock", true, true, null);
        }

        public void SetCompelteState(bool isComplete)
        {
            m_completeStateCtrl.SetToUIStateExtra(isComplete ? "Complete" : "Normal", false, true, null);
            m_assistButton.interactable = !isComplete;
        }

        /// <summary>
        /// rate is the share (0 to 1) of the pieces in place.
        /// </summary>
        public void SetMatchingRate(float rate)
        {
            rate = Mathf.Clamp01(rate);
            m_matchingRateText.text = string.Format("{0}%", Mathf.FloorToInt(rate * 100f));
            m_matchingRateImage.fillAmount = rate;
        }

        /// <summary>
        /// The hint shows how many assists were used: none, one, or two and more.
        /// </summary>
        public void SetHintState(int assistCount)
        {
            m_hintStateCtrl.SetToUIStateExtra(assistCount <= 0 ? "None" : (assistCount == 1 ? "First" : "Second"), true, true, null);
        }

        /// <summary>
        /// The price of the next assist: the first, the second, and then the last price for
        /// every later one.
        /// </summary>
        public void SetAssistMoney(int assistCount)
        {
            ConfigableConstId costId;
            if (assistCount <= 0)
            {
                costId = ConfigableConstId.ConfigableConstId_PuzzleGameFristAssistCost;
            }
            else if (assistCount == 1)
            {
                costId = ConfigableConstId.ConfigableConstId_PuzzleGameSecondAssistCost;
            }
            else
            {
                costId = ConfigableConstId.ConfigableConstId_PuzzleGamLastAssistCost;
            }
            m_assistMoney = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)costId).Value;
            m_assistMoneyText.text = m_assistMoney.ToString();
        }

        public int GetAssistMoney()
        {
            return m_assistMoney;
        }

        /// <summary>
        /// Puts the name panel at the target (both points in this controller's local space) and
        /// turns its line from the screen's centre to the target.
        /// </summary>
        public void SetTargetSolarSystemPanel(Vector2 targetPosition, Vector2 centerPosition, string solarSystemName)
        {
            (m_solarSystemNamePanelStateCtrl.transform as RectTransform).anchoredPosition = targetPosition;
            m_solarSystemNameText.text = solarSystemName;
            Vector2 direction = targetPosition - centerPosition;
            m_lineImage.sizeDelta = new Vector2(direction.magnitude, m_lineImage.sizeDelta.y);
            m_lineImage.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg);
        }

        public UIProcess GetMainUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        public UIProcess GetSolarsystemNamePanelUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_solarSystemNamePanelStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }
    }
}

/*
 * Shows a small redeploy status widget. Given null info it hides itself; otherwise it switches
 * between a preparing group and a ready group by comparing the charging end time with the current
 * server time. While it is active in the hierarchy, Update repeats that comparison every frame.
 * During preparation it also writes the remaining time and fills the progress bar.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeploySimpleInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Stored by ShowBaseRedeployInfo and read every frame by Update. It is set to null
        /// whenever ShowBaseRedeployInfo hides the widget.
        /// </summary>
        MSRedeployInfo m_redeployInfo;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        private ZendaNex.Runtime.UI.ButtonEx RedeployInfoButton;

        [AutoBind("./Detail/RedeployPrepareGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RedeployPrepareGroup;

        [AutoBind("./Detail/ProgressBar/ProgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBarImage;

        [AutoBind("./Detail/RedeployPrepareGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RemainingTimeText;

        [AutoBind("./Detail/RedeployReadyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RedeployReadyGroup;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void ShowBaseRedeployInfo(MSRedeployInfo redeployInfo)
        {
            if(redeployInfo == null)
            {
                m_redeployInfo = null;
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            m_redeployInfo = redeployInfo;
            // Ready means strictly past the end time; a server time equal to the end time still
            // counts as preparing.
            var isReady = redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();
            RedeployPrepareGroup.SetActive(!isReady);
            RedeployReadyGroup.SetActive(isReady);
        }

        public void Update()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            var isReady = m_redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();

            RedeployPrepareGroup.SetActive(!isReady);
            RedeployReadyGroup.SetActive(isReady);

            if (!isReady)
            {
                TimeSpan ts = m_redeployInfo.m_redeployChargingEndTime.Subtract(PlayerCtx.GetCurrServerTime());
                RemainingTimeText.text = StringFormatUtil.ConvertTimpSpanToString(ts);

                // The fill is the elapsed fraction, 1 minus remaining seconds divided by the span
                // from start to original end. For example, with a 100 s span and 30 s remaining,
                // the fill is 1 - 0.3 = 0.7. The span uses the original end while the remaining
                // time uses the current end, so a shortened end time gives a larger fill.
                double beginTime = 1,endTime;
                endTime = m_redeployInfo.m_redeployChargingEndTime.Subtract(PlayerCtx.GetCurrServerTime()).TotalSeconds;
                double sumTime = m_redeployInfo.m_redeployOriginalChargingEndTime.Subtract(m_redeployInfo.m_redeployStartTime).TotalSeconds;
                double proBarAmount = beginTime - (endTime / sumTime);
                // Only the upper bound is clamped, to 1.
                proBarAmount = proBarAmount > 1 ? 1 : proBarAmount;
                ProgressBarImage.fillAmount = (float)proBarAmount;
            }
            else
            {
                ProgressBarImage.fillAmount = 1;
            }

        }

        /// <summary>
        /// Reads the context from GameManager on every access. The `as` cast gives null if the
        /// context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}

namespace Assets.Script.ProjectX.Runtime.UI.BaseRedeploy
{
    class BaseRedeployStopRedeployDialogUIController
    {
    }
}

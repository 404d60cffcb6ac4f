/*
 * Dialog for finishing a redeploy early with money. SetRedeployBaseInfo stores the redeploy
 * record, shows its cost and arms a one-shot timeout event. After that, each Update rereads the
 * stored start, charging-end and original-end times against the current server time to refresh the
 * remaining-time text and progress bar. Once the charging end time has passed, the next tick
 * raises EventOnRedeployTimeOut.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeploySpeedUpWithMoneyDialogUIController : BaseRedeployDialogUIControllerBase
    {
        /// <summary>
        /// Raised from the tick, not from a button, when the current server time is later than the
        /// charging end time.
        /// </summary>
        public event Action EventOnRedeployTimeOut;

        [AutoBind("./DetailInfo/CancelButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_cancelButton;
        [AutoBind("./DetailInfo/ConfirmButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_confirmButton;
        [AutoBind("./DetailInfo/RedeployInfo/RedeployPrepareGroup/TimeText", AutoBindAttribute.InitState.NotInit)]
        public Text m_redeployRemainingTimeText;
        [AutoBind("./DetailInfo/RedeployInfo/ProgressBar/ProgressBarImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_redeployProgressBarImage;
        [AutoBind("./DetailInfo/TextGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit)]
        public Text m_finishRedeployCostMoneyText;

        /// <summary>
        /// Null until SetRedeployBaseInfo runs, which keeps the tick idle before the dialog is
        /// filled in.
        /// </summary>
        private MSRedeployInfo m_redeployInfo;

        /// <summary>
        /// Set to true on every SetRedeployBaseInfo and cleared once the timeout event is raised,
        /// so the event fires at most once per call.
        /// </summary>
        private bool m_needTriggerRedeployTimeOutEvent;

        public void SetRedeployBaseInfo(MSRedeployInfo redeployInfo, int moneyCost)
        {
            m_redeployInfo = redeployInfo;
            SetRedeployTimeInfo(redeployInfo.m_redeployStartTime, redeployInfo.m_redeployChargingEndTime, redeployInfo.m_redeployOriginalChargingEndTime);
            SetRedeployCostMoneyInfo(moneyCost);
            m_needTriggerRedeployTimeOutEvent = true;
        }

        private void Update()
        {
            TickForRedeployInfoToUI();
        }

        /// <summary>
        /// Both branches refresh the display identically; they differ only in whether the timeout
        /// event may fire. The test is strict, so at exactly the end time the dialog is not yet
        /// timed out.
        /// </summary>
        private void TickForRedeployInfoToUI()
        {
            if (m_redeployInfo == null)
            {
                return;
            }

            bool isRedeployStateTimeOut = m_redeployInfo.m_redeployChargingEndTime < PlayerCtx.GetCurrServerTime();
            if (!isRedeployStateTimeOut)
            {
                SetRedeployTimeInfo(m_redeployInfo.m_redeployStartTime, m_redeployInfo.m_redeployChargingEndTime, m_redeployInfo.m_redeployOriginalChargingEndTime);
            }
            else
            {
                SetRedeployTimeInfo(m_redeployInfo.m_redeployStartTime, m_redeployInfo.m_redeployChargingEndTime, m_redeployInfo.m_redeployOriginalChargingEndTime);
                if (m_needTriggerRedeployTimeOutEvent)
                {
                    if (EventOnRedeployTimeOut != null)
                    {
                        EventOnRedeployTimeOut();
                    }
                    m_needTriggerRedeployTimeOutEvent = false;
                }
            }
        }


        protected override string CancelButtonName { get { return "m_cancelButton"; } }
        protected override string ConfirmButtonName { get { return "m_confirmButton"; } }

        /// <summary>
        /// Progress is the elapsed share of the original span, measured against the current end.
        /// For example, start 0s, original end 100s, end moved to 60s and now 30s give remaining
        /// 30s and fill 1 - 30/100 = 0.7. Past the end, the text shows zero and the bar is full.
        /// </summary>
        private void SetRedeployTimeInfo(DateTime startTime, DateTime endTime, DateTime originalEndTime)
        {
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            if (currTime > endTime)
            {
                m_redeployRemainingTimeText.text = StringFormatUtil.GetStringFromTimeSecond(0f);
                m_redeployProgressBarImage.fillAmount = 1;
            }
            else
            {
                TimeSpan timeTime = endTime - currTime;
                m_redeployRemainingTimeText.text = StringFormatUtil.ConvertTimpSpanToString(timeTime);
                double progress = (1 - timeTime.TotalSeconds / (originalEndTime - startTime).TotalSeconds);
                progress = progress > 1 ? 1 : progress;
                m_redeployProgressBarImage.fillAmount = (float)progress;
            }
        }

        private void SetRedeployCostMoneyInfo(int moneyCost)
        {
            m_finishRedeployCostMoneyText.text = moneyCost.ToString();
        }

        /// <summary>
        /// The as cast yields null when the game's player context is of another type.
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

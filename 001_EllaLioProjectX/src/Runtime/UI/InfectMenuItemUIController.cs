/*
 * Drives the infection entry of a menu, showing infection progress as a percentage, a countdown to
 * a self-healing time measured against server time, an optional reward drop preview, and an assign
 * button in the final-battle state only. SetInfectDetailInfo fills all of these, and Update then
 * rewrites the countdown every frame through GetInfectTime. Once the remaining time reaches zero
 * and a timeout handler is set, GetInfectTime calls that handler and parks the healing time at
 * DateTime.MaxValue, which stops the per-frame refresh. Clicks on the assign button and on reward
 * items are passed on to this class's own events. RegistAllEvent, Clear and SetEasyPool all use
 * the reward controller, which is only fetched when field binding completes.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InfectMenuItemUIController : MenuItemUIControllerBase
    {
        [AutoBind("./TargetInfo/Info/InfectPercentInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectPercentText;
        [AutoBind("./TargetInfo/Info/TextGroup/InfectTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectTimeText;
        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_infectInfoUIStateCtrl;
        [AutoBind("./Detail/Reward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_infectRewardUIObj;
        [AutoBind("./Detail/AssignButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_assignButton;
        /// <summary>
        /// Not auto-bound: it is fetched from m_infectRewardUIObj in OnBindFiledsCompleted, so any
        /// member using it must run after binding has finished.
        /// </summary>
        private CommonRewardUIController m_infectRewardUICtrl;

        protected override void OnBindFiledsCompleted()
        {
            if (m_infectRewardUICtrl == null)
            {
                m_infectRewardUICtrl = m_infectRewardUIObj.GetComponent<CommonRewardUIController>();
            }
            base.OnBindFiledsCompleted();
        }

        public override void Clear()
        {
            m_infectRewardUICtrl.Clear();
            // After Clear, none of the three outward hooks reaches a handler that was set before
            // the call.
            this.EventOnTimeout = null;
            EventOnQuestRewardItemClick = null;
            EventOnInfectFinalBattleAssignButtonClick = null;
            base.Clear();
        }

        public override void RegistAllEvent()
        {
            SetButtonClickListener("m_assignButton", OnInfectFinalBattleAssignButtonClick);
            m_infectRewardUICtrl.EventOnRewardItemClick += OnQuestRewardItemClick;
        }

        public void SetInfectDetailInfo(float infectProgress, DateTime selfHealingTime, ConfigData.ConfigDataItemDropInfo rewardDropInfo, bool isFinalBattle, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Truncates rather than rounds, e.g. 0.457 gives (int)45.7 = 45 and displays "45%".
            m_infectPercentText.text = string.Format("{0}%", (int)(infectProgress * 100));

            // DateTime.MaxValue means there is no countdown: the text is hidden and Update skips
            // it.
            m_infectHealingTime = selfHealingTime;
            if (m_infectHealingTime != DateTime.MaxValue)
            {
                m_infectTimeText.gameObject.SetActive(true);
                // A healing time already in the past gives a zero or negative span, so
                // GetInfectTime fires the timeout right away.
                m_infectTimeText.text = GetInfectTime(m_infectHealingTime - this.PlayerCtx.GetCurrServerTime());
            }
            else
            {
                m_infectTimeText.gameObject.SetActive(false);
            }

            // The Detail state controller has separate "FinalBattle" and "Normal" states.
            m_infectInfoUIStateCtrl.SetToUIStateExtra(isFinalBattle ? "FinalBattle" : "Normal", false, false);

            if (rewardDropInfo != null)
            {
                m_infectRewardUIObj.SetActive(true);
                m_infectRewardUICtrl.SetItemDropInfoByDropConfig(rewardDropInfo, resDict, false);
            }
            else
            {
                m_infectRewardUIObj.SetActive(false);
            }

            m_assignButton.gameObject.SetActive(isFinalBattle);
        }

        private string GetInfectTime(TimeSpan time)
        {
            string timeString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InfectTimeCountDown);
            // Zero counts as expired, and Update passes exactly zero once server time reaches the
            // healing time.
            if (time <= TimeSpan.Zero)
            {
                if (this.EventOnTimeout != null)
                {
                    this.EventOnTimeout();
                    // Parking the time here makes the timeout fire once; the text keeps its last
                    // zero reading. With no handler set, the time is kept, and Update goes on
                    // formatting zero each frame.
                    this.m_infectHealingTime = DateTime.MaxValue;
                }
            }

            return string.Format(timeString, StringFormatUtil.ConvertTimpSpanToString(time));
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.Infect;
        }

        public void SetEasyPool(MarchingBytes.EasyObjectPool pool)
        {
            m_infectRewardUICtrl.SetEasyPool(pool);
        }

        private DateTime m_infectHealingTime = DateTime.MaxValue;
        /// <summary>
        /// A public delegate field rather than an event, so outside code can assign or invoke it
        /// directly.
        /// </summary>
        public Action EventOnTimeout;
        
        public event Action EventOnInfectFinalBattleAssignButtonClick;
        public event Action<CommonItemIconUIController> EventOnQuestRewardItemClick;

        private ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }

        void Update()
        {
            // Refreshes only while the countdown text is visible and a real healing time is set.
            if (this.m_infectTimeText.gameObject.activeSelf && m_infectHealingTime != DateTime.MaxValue)
            {
                var curTime = PlayerCtx.GetCurrServerTime();
                if (curTime < m_infectHealingTime)
                {
                    this.m_infectTimeText.text = GetInfectTime(m_infectHealingTime - curTime);
                }
                else
                {
                    // Clamps to zero so the display never shows a negative span, and still reaches
                    // the timeout branch.
                    this.m_infectTimeText.text = GetInfectTime(new TimeSpan(0));
                }
            }
        }

        void OnInfectFinalBattleAssignButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnInfectFinalBattleAssignButtonClick != null)
            {
                this.EventOnInfectFinalBattleAssignButtonClick();
            }
        }

        void OnQuestRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (this.EventOnQuestRewardItemClick != null)
            {
                this.EventOnQuestRewardItemClick(ctrl);
            }
        }
    }
}

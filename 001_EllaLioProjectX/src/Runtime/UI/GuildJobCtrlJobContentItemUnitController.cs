/*
 * Drives one guild job button, which raises EventOnBtnClick with its job when clicks are allowed.
 * When the item is in leader-transfer mode, it also shows a countdown to the guild's
 * leader-transfer end time. UpdateView sets the visual state and the flags, and Update then
 * refreshes the countdown every frame from the server clock.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlJobContentItemUnitController : UIControllerBase
    {
        public bool m_isTranserLeader = false;

        public event Action<GuildJobType> EventOnBtnClick;
        public GuildJobType m_job;
        public bool m_canClickBtn;


        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_button;


        [AutoBind("./OtherTimeImage/CountDownText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_countDown;

        /// <summary>
        /// Each call adds another click listener, so calling Init twice raises the event twice per
        /// click. The lambda reads m_job when the button is clicked, so assigning m_job after
        /// AddListener still works.
        /// </summary>
        public void Init(GuildJobType job)
        {

            m_button.onClick.AddListener(() =>
            {
                if (m_canClickBtn && EventOnBtnClick != null)
                {
                    EventOnBtnClick(m_job);
                }
            });
            m_job = job;
        }
        /// <summary>
        /// The countdown is written immediately, so it shows the right value before the next Update
        /// runs.
        /// </summary>
        public void UpdateView(string stateName, bool isTransferLeader, bool canClickBtn)
        {
            m_canClickBtn = canClickBtn;
            m_state.SetToUIStateExtra(stateName, false, true, null);
            m_isTranserLeader = isTransferLeader;

            if (isTransferLeader)
            {
                var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var guild = playerCtx.GetLBGuild();
                var endTime = guild.GetGuildBaseInfo().m_leaderTransferEndTime;
                var tsLast = endTime - playerCtx.GetCurrServerTime();
                m_countDown.text = StringFormatUtil.ConvertTimpSpanToString(tsLast);
            }


        }
        void Update()
        {
            if (m_isTranserLeader)
            {
                var playerCtx = EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var guild = playerCtx.GetLBGuild();
                var endTime = guild.GetGuildBaseInfo().m_leaderTransferEndTime;
                var tsLast = endTime - playerCtx.GetCurrServerTime();
                // Once the end time has passed, the text is no longer updated and keeps the last
                // value it showed.
                if (tsLast <= TimeSpan.Zero)
                {
                    return;
                }
                m_countDown.text = StringFormatUtil.ConvertTimpSpanToString(tsLast);
            }
        }
    }
}

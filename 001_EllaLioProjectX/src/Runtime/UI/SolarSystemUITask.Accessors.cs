using System;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// Optional callback run after the screen has handed over to the star map (rescue buttons,
        /// tunnel interactions).
        /// </summary>
        public Action myx;

        private ClientSelfPlayerSpaceShip SelfShip
        {
            get { return PlayerCtx.SelfShip; }
        }

        private LogicBlockChatClient LbChat
        {
            get { return PlayerCtx.GetLBChat() as LogicBlockChatClient; }
        }

        private LogicBlockShipCompInSpaceWeaponEquipBase LBWeaponEquip
        {
            get { return SelfShip.GetLBInSpaceWeaponEquip(); }
        }

        protected SolarSystemUITaskPipeLineCtx CurrentPipeLineCtx
        {
            get { return m_currPipeLineCtx as SolarSystemUITaskPipeLineCtx; }
        }

        protected override UITaskPipeLineCtx CreatePipeLineCtx()
        {
            return new SolarSystemUITaskPipeLineCtx();
        }

        public TargetItemUIInfo CurrentSelectTarget
        {
            get { return m_currentSelectTarget; }
        }

        public TargetItemUIInfo GetCurrSelectedTargetItemUIInfo()
        {
            return m_currentSelectTarget;
        }

        private TargetListTableState CurrentTargetListTabState
        {
            get { return m_currentTargetListTabState; }
            set { m_currentTargetListTabState = value; }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
        }

        /// <summary>
        /// Shows or hides the whole screen through its canvas group, so it keeps ticking while
        /// hidden. Becoming visible raises EventOnSolarSystemUITaskVisible unless notify is false.
        /// </summary>
        public void SetVisible(bool isVisible, bool notify = true)
        {
            m_isVisible = isVisible;
            if (m_solarSystemCanvasGroup != null)
            {
                m_solarSystemCanvasGroup.alpha = isVisible ? 1f : 0f;
                m_solarSystemCanvasGroup.interactable = isVisible;
                m_solarSystemCanvasGroup.blocksRaycasts = isVisible;
            }
            if (isVisible && notify && EventOnSolarSystemUITaskVisible != null)
            {
                EventOnSolarSystemUITaskVisible();
            }
        }

        /// <summary>
        /// Hides the screen while another full-screen task (star map, dialog) is on top, without
        /// pausing the task, and tells the solar system scene to stop auto-hiding meanwhile.
        /// </summary>
        public void FakePause()
        {
            SetVisible(false, false);
            if (EventOnFakePauseUITask != null)
            {
                EventOnFakePauseUITask();
            }
        }

        /// <summary>
        /// Brings the solar system screen back to its plain play state: the tasks drawn on the
        /// solar system base are paused and the screen is started again in play mode. onResetEnd
        /// gets the pipeline's result; it gets false at once when the screen was never started.
        /// </summary>
        public static void ResetSolarSystemUITaskToNormalState(Action<bool> onResetEnd = null)
        {
            UIManager.Instance.PauseUITaskByTag(ProjectXUITaskRegister.SolarSystemUIBaseTag);
            UITaskBase solarSystemUITask = UIManager.Instance.FindUITaskWithName(TaskName);
            if (solarSystemUITask == null)
            {
                Debug.LogError("ResetSolarSystemUITaskToNormalState::SolarSystemUITask Must Be Started !");
                if (onResetEnd != null)
                {
                    onResetEnd(false);
                }
                return;
            }
            UIIntentCustom intent = new UIIntentCustom(TaskName, UIMode_PlayMode);
            UIManager.Instance.StartUITask(intent, true, true, null, onResetEnd);
        }

        /// <summary>
        /// Pipeline data of one update of the solar system screen.
        /// </summary>
        public class SolarSystemUITaskPipeLineCtx : UITaskPipeLineCtx
        {
            /// <summary>
            /// The target list tab changed, so the list is built again from the scene.
            /// </summary>
            public bool m_needReinitTargetList;

            public override void Clear()
            {
                m_needReinitTargetList = false;
                base.Clear();
            }
        }
    }
}

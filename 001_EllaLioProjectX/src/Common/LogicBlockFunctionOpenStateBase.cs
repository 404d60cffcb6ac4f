/*
 * Tracks which system functions a player has unlocked, keeping open and animation flags in a data
 * container taken from the player context. Initialize must run before PostInitialize, which
 * subscribes to quest completion. Each completed quest then opens every configured function whose
 * unlock quest matches, raising an event per newly opened function.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockFunctionOpenStateBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected IFunctionOpenStateDataContainer m_dc;

        public LogicBlockFunctionOpenStateBase()
        {
        }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = lbPlayerCtx.GetFunctionOpenStateDC();

            return true;
        }

        public bool PostInitialize()
        {
            // Relies on m_lbPlayerCtx set by Initialize; each call adds another subscription.
            m_lbPlayerCtx.GetLBQuest().EventOnQuestComplete += OnQuestComplete;
            return true;
        }

        public bool IsFunctionOpen(SystemFuncType systemFuncType)
        {
            return m_dc.IsFunctionOpen(systemFuncType);
        }

        public bool IsFunctionOpenAnimationShow(SystemFuncType systemFuncType)
        {
            return m_dc.IsFunctionOpenAnimationShow(systemFuncType);
        }

        public virtual void SetFunctionOpenState(SystemFuncType systemFuncType, bool isOpen)
        {
            m_dc.SetFunctionOpenState(systemFuncType, isOpen);
            // Fires only when opening, never when closing.
            if (isOpen && EventOnFuctionStateOpen != null)
                EventOnFuctionStateOpen(systemFuncType);
        }

        public void SetFunctionOpenAnimationEnd(SystemFuncType systemFuncType, bool isEndAnimation = true)
        {
            m_dc.SetFunctionOpenAnimationEnd(systemFuncType, isEndAnimation);
        }

        /// <summary>
        /// Example: completing quest 5 opens each function configured with UnlockQuestId 5 that is
        /// still closed; others are left unchanged.
        /// </summary>
        protected void ProcessSystemFunctionOpenStateOnQuestComplete(int questId)
        {
            foreach (var kvp in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSystemFuncTypeInfo())
            {
                SystemFuncType systemFuncType = kvp.Value.SystemFuncType;
                if (kvp.Value.UnlockQuestId != questId)
                    continue;
                // Skipping functions that are already open keeps the event from firing twice for
                // one function.
                if (IsFunctionOpen(systemFuncType))
                    continue;
                SetFunctionOpenState(systemFuncType, true);
            }
        }

        private void OnQuestComplete(LBProcessingQuestBase quest)
        {
            ProcessSystemFunctionOpenStateOnQuestComplete(quest.GetQuestId());
        }

        public event Action<SystemFuncType> EventOnFuctionStateOpen;
    }
}

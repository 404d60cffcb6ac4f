using System;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// What one run of a UITask's update pipeline carries: its flags, its end callbacks and the
    /// mask of the view parts it has to update. Clear resets it at the end of every run.
    /// </summary>
    public class UITaskPipeLineCtx
    {
        // True for the first run after the task starts, false for every later run.
        public bool m_isInitPipeLine = true;
        public bool m_isTaskResume;
        // Set by a run that switches panels: the task stops its child tasks before they resume.
        public bool m_needStopChildOnResume;
        public bool m_isRuning;
        // While a run is going, the task turns global UI input off.
        public bool m_blockGlobalUIInput = true;
        public bool m_layerLoadedInPipe;
        public string m_taskNotifyDesc;
        public Action<bool> m_onPipelineEnd;
        public Action m_redirectPipLineOnAllResReady;

        protected ulong m_updateMask;

        /// <summary>
        /// Marks the view part with the index (0..63) to be updated in this run.
        /// </summary>
        public void AddUpdateMask(int maskIndex)
        {
            m_updateMask |= 1UL << maskIndex;
        }

        public void AddUpdateMask(uint maskIndex)
        {
            AddUpdateMask((int)maskIndex);
        }

        public bool IsNeedUpdate(int maskIndex)
        {
            return (m_updateMask & (1UL << maskIndex)) != 0;
        }

        public bool IsNeedUpdate(uint maskIndex)
        {
            return IsNeedUpdate((int)maskIndex);
        }

        /// <summary>
        /// True when no view part is marked for this run.
        /// </summary>
        public bool IsUpdateMaskClear()
        {
            return m_updateMask == 0;
        }

        public void ClearUpdateMask()
        {
            m_updateMask = 0;
        }

        /// <summary>
        /// Takes the one view part off this run's update mask.
        /// </summary>
        public void ClearUpdateMask(int maskIndex)
        {
            m_updateMask &= ~(1UL << maskIndex);
        }

        public virtual void Clear()
        {
            m_isInitPipeLine = false;
            m_isTaskResume = false;
            m_needStopChildOnResume = false;
            m_isRuning = false;
            m_layerLoadedInPipe = false;
            m_taskNotifyDesc = null;
            m_onPipelineEnd = null;
            m_redirectPipLineOnAllResReady = null;
            m_updateMask = 0;
        }
    }
}

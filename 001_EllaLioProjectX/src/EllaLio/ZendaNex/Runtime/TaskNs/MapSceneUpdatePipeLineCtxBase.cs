using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// One run of a map scene task's update pipeline: what it is still loading and what it does
    /// to the view. Contexts are reused, so Clear returns one to its empty state.
    /// </summary>
    public class MapSceneUpdatePipeLineCtxBase
    {
        public int m_loadingStaticResCorutineCount;
        public int m_loadingDynamicResCorutineCount;
        public List<string> m_dynamicResList;
        public Action m_updateViewAction;

        protected bool m_isRunning;

        /// <summary>
        /// Marks the context running; false when it already runs.
        /// </summary>
        public virtual bool Start()
        {
            if (m_isRunning)
            {
                return false;
            }
            m_isRunning = true;
            return true;
        }

        public bool IsRunning()
        {
            return m_isRunning;
        }

        public virtual void Clear()
        {
            m_isRunning = false;
            m_loadingStaticResCorutineCount = 0;
            m_loadingDynamicResCorutineCount = 0;
            m_dynamicResList = null;
            m_updateViewAction = null;
        }
    }
}

using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The current solar system's global scenes: all of them and the always-visible subset, each
    /// kept in display order, and the time of the last update.
    /// </summary>
    public class LogicBlockSolarSystemInfoBase
    {
        protected ILBPlayerContext m_playerContext;

        protected LinkedList<GlobalSceneInfo> m_globalSceneList;
        protected LinkedList<GlobalSceneInfo> m_alwaysVisibleGlobalSceneList;
        protected DateTime m_globalSceneLastUpdateTime;

        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            m_playerContext = playerCtx;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }
    }
}

using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Trading with an NPC trader: which trader the player is dealing with now. The trade lists
    /// themselves are kept by the client part.
    /// </summary>
    [Serializable]
    public class LogicBlockTradeBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;

        /// <summary>
        /// The trader of the current trade, or null before the player opens one.
        /// </summary>
        public NpcDNId CurrNpcDNId { get; protected set; }

        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            return true;
        }

        /// <summary>
        /// Starts trading with the given trader.
        /// </summary>
        public virtual void SetupTradeContext(NpcDNId npcId)
        {
            CurrNpcDNId = npcId;
        }
    }
}

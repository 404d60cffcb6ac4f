/*
 * Forwards a player's push notification registration (client OS, push token and language) to the
 * system push data container that Initialize takes from the player context. Before Initialize, or
 * while no container is set, updates are dropped.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockSystemPushBase
    {
        protected ILBPlayerContext m_lbPlayerCtx;
        protected ISystemPushDataContainer m_dc;
        
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_dc = m_lbPlayerCtx.GetSystemPushDC();
            return true;
        }
        
        public void UpdatePlayerSystemPushInfo(ClientOSType osType, string pushToken,LanguageType languageType)
        {
            if (m_dc != null)
            {
                m_dc.UpdatePlayerSystemPushInfo(osType,pushToken,languageType);
            }
        }
        
    }
}

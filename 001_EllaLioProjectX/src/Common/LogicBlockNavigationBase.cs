/*
 * Holds the start and end solar system ids of a player's navigation and reports whether one is
 * under way. Initialize caches the player context, character and GDB helper for derived classes,
 * and PostInitialize is an overridable hook that does nothing here.
 */
using EllaLio.ZendaNex.Runtime.PureArk;

namespace EllaLio.ProjectX.Common
{
    [PureArkObject(typeof(ILBPlayerContext))]
    public class LogicBlockNavigationBase
    {
        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            m_playerContext = playerCtx;
            m_lbCharacter = playerCtx.GetLBCharacter();
            m_gdbHelper = playerCtx.GetGDBHelper();
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public bool IsNavigationInProcess()
        {
            // Zero means unset, so navigation counts as in progress only when both ids are
            // non-zero.
            return m_startSolarSystemId != 0 && m_endSolarSystemId != 0;
        }

        public int StartSolarSystemId
        {
            get { return m_startSolarSystemId; }
            set { m_startSolarSystemId = value; }
        }

        public int EndSolarSystemId
        {
            get { return m_endSolarSystemId; }
            set { m_endSolarSystemId = value; }
        }

        protected ILBPlayerContext m_playerContext;
        protected GDBHelper m_gdbHelper;
        protected LogicBlockCharacterBase m_lbCharacter;

        protected int m_startSolarSystemId = 0;
        protected int m_endSolarSystemId = 0;
    }
}

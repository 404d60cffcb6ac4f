/*
 * Log record of one wormhole event, holding the solar system, the wormhole level, the scene id and
 * the kind of event.
 */
using IL;

namespace EllaLio.ProjectX.Common
{
    public class OperateLogWormholeInfo
    {
        public int m_curSolarSystemId;
        public int m_wormhoLelevel;
        /// <summary>
        /// EventType starts at 1, so an unassigned m_type holds 0, which matches no named member.
        /// </summary>
        public OperateLogWormholeInfo.EventType m_type;
        public int m_curSceneId;
        private static DelegateBridge _c__Hotfix_ctor;

        public OperateLogWormholeInfo()
        {
            DelegateBridge _c__Hotfix_ctor = OperateLogWormholeInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        public enum EventType
        {
            EnterWormhle = 1,
            JumpLeave = 2,
            JumpEnter = 3,
            BeforeAcrossGate = 4,
            AfterAcrossGate = 5,
            LeaveWormhle = 6,
        }
    }
}

/*
 * Log record for one change to a captain's feats, holding the captain, the kind of change, the old
 * and new feat ids, the source of the change and the resulting level.
 */
using IL;

namespace EllaLio.ProjectX.Common
{
    public class OperateLogCaptainFeatsInfo
    {
        public ulong m_captainInsId;
        /// <summary>
        /// Both nested enums start at 1. A freshly built record therefore holds 0 in
        /// m_featsChangeType and m_featsSrc, which matches no named member until assigned.
        /// </summary>
        public OperateLogCaptainFeatsInfo.FeatsChangeType m_featsChangeType;
        public int m_oldFeatsId;
        public int m_newFeatsId;
        public OperateLogCaptainFeatsInfo.FeatsSrc m_featsSrc;
        public int m_curFeatsLevel;
        private static DelegateBridge _c__Hotfix_ctor;

        public OperateLogCaptainFeatsInfo()
        {
            DelegateBridge _c__Hotfix_ctor = OperateLogCaptainFeatsInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }

        public enum FeatsChangeType
        {
            Add = 1,
            Replase = 2,
            LevelUp = 3,
        }

        public enum FeatsSrc
        {
            UseFeatsBooks = 1,
            LevelUp = 2,
        }
    }
}

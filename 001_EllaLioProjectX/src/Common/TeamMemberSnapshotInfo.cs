/*
 * Reduced team member record that keeps the level, location, ship, station and guild fields of
 * TeamMemberInfo and leaves out the name, avatar, session, ship name and profession.
 */
using Dest.Math;
using IL;

namespace EllaLio.ProjectX.Common
{
    public class TeamMemberSnapshotInfo
    {
        public string m_playerGameUserId;
        public int m_charLevel;
        public int m_currSolarSystemId;
        public Vector3D m_location;
        public bool m_isInSpace;
        public int m_currShipConfigId;
        public int m_currSpaceStationId;
        public uint m_guildId;
        public string m_guildCodeName;
        private static DelegateBridge _c__Hotfix_ctor;

        public TeamMemberSnapshotInfo()
        {
            DelegateBridge _c__Hotfix_ctor = TeamMemberSnapshotInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

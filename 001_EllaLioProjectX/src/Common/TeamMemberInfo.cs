/*
 * Plain record of one team member's identity, character, position, ship and guild.
 * TeamMemberSnapshotInfo carries a subset of these same fields.
 */
using Dest.Math;
using IL;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class TeamMemberInfo
    {
        public string m_playerName;
        public int m_charLevel;
        public int m_charAvatarId;
        public string m_playerGameUserId;
        public ulong m_sessionId;
        public int m_currSolarSystemId;
        public Vector3D m_location;
        public bool m_isInSpace;
        public int m_currSpaceStationId;
        public int m_currShipConfigId;
        public string m_shipName;
        public ProfessionType m_profession;
        public uint m_guildId;
        public string m_guildCodeName;
        private static DelegateBridge _c__Hotfix_ctor;

        /// <summary>
        /// Nothing is assigned here, so strings start null and ids at 0.
        /// </summary>
        public TeamMemberInfo()
        {
            DelegateBridge _c__Hotfix_ctor = TeamMemberInfo._c__Hotfix_ctor;
            if (_c__Hotfix_ctor == null)
                return;
            _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
        }
    }
}

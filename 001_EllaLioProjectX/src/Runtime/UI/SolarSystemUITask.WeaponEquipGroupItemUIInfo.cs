using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// One weapon or equipment button of the self ship: the slot group it shows and the
        /// in-space group launched from it (null while the slot is locked or empty). The launch
        /// states are read from the group when asked; the reload start is kept here.
        /// </summary>
        public class WeaponEquipGroupItemUIInfo
        {
            private readonly LBStaticWeaponEquipSlotGroup m_staticGroup;
            private readonly LBInSpaceWeaponEquipGroupBase m_inSpaceGroup;
            private readonly ILBSpaceContext m_spaceCtx;
            private uint m_reloadAmmoStartTime;

            public WeaponEquipGroupItemUIInfo(LBStaticWeaponEquipSlotGroup staticGroup, LBInSpaceWeaponEquipGroupBase inSpaceGroup, ILBSpaceContext spaceCtx)
            {
                m_staticGroup = staticGroup;
                m_inSpaceGroup = inSpaceGroup;
                m_spaceCtx = spaceCtx;
            }

            public LBStaticWeaponEquipSlotGroup GetStaticWeaponEquipInfo()
            {
                return m_staticGroup;
            }

            public bool IsWeaponGroup()
            {
                return m_inSpaceGroup != null && m_inSpaceGroup.IsWeaponGroup();
            }

            public bool IsEquipGroup()
            {
                return m_inSpaceGroup != null && m_inSpaceGroup.IsEquipGroup();
            }

            public bool IsHostile()
            {
                return m_inSpaceGroup != null && m_inSpaceGroup.IsHostile();
            }

            public LBWeaponGroupBase GetWeaponGroup()
            {
                return m_inSpaceGroup as LBWeaponGroupBase;
            }

            public LBEquipGroupBase GetEquipGroup()
            {
                return m_inSpaceGroup as LBEquipGroupBase;
            }

            public bool IsLocked
            {
                get { return m_staticGroup == null || m_staticGroup.IsGroupLocked(); }
            }

            public bool IsEmpty
            {
                get { return m_inSpaceGroup == null || m_staticGroup.IsGroupEmpty(); }
            }

            public bool IsNotEnoughAmmo
            {
                get { return GetLaunchErrorCode() == ErrorCode.ErrCodeWeaponLaunchNotEnoughAmmo; }
            }

            public bool IsReloadingAmmo { get; private set; }

            /// <summary>
            /// Energy for ordinary ships, fuel (-3025) for a player flagship.
            /// </summary>
            public bool IsNotEnoughEnergyOrFuel
            {
                get
                {
                    int errCode = GetLaunchErrorCode();
                    return errCode == ErrorCode.ErrCodeWeaponEquipLaunchNotEnoughEnergy || errCode == -3025;
                }
            }

            /// <summary>
            /// 0 while no target is checked, 1 when the current target is in fire range, 2 when
            /// it is out of range. The task sets it as the target changes.
            /// </summary>
            public int IsInTargetFireRange { get; set; }

            public bool IsOnFireCD
            {
                get { return GetLaunchErrorCode() == ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD; }
            }

            public void OnReloadAmmoStart()
            {
                IsReloadingAmmo = true;
                m_reloadAmmoStartTime = m_spaceCtx.GetCurrTime();
            }

            public void OnReloadAmmoFinished()
            {
                IsReloadingAmmo = false;
            }

            /// <summary>
            /// The reload's whole length and what is left of it, in seconds.
            /// </summary>
            public void GetReloadAmmoTimeInfo(out float totalTime, out float remainTime)
            {
                totalTime = 0f;
                remainTime = 0f;
                LBWeaponGroupBase weaponGroup = GetWeaponGroup();
                if (weaponGroup == null || !IsReloadingAmmo)
                {
                    return;
                }
                totalTime = weaponGroup.CalcReloadAmmoCD() / 1000f;
                float passedTime = (m_spaceCtx.GetCurrTime() - m_reloadAmmoStartTime) / 1000f;
                remainTime = System.Math.Max(totalTime - passedTime, 0f);
            }

            /// <summary>
            /// The group's cooldown length and what is left of it, in seconds.
            /// </summary>
            public void GetFireCDTimeInfo(out float totalTime, out float remainTime)
            {
                totalTime = 0f;
                remainTime = 0f;
                if (m_inSpaceGroup == null)
                {
                    return;
                }
                totalTime = m_inSpaceGroup.CalcGroupCD() / 1000f;
                uint currTime = m_spaceCtx.GetCurrTime();
                uint readyTime = m_inSpaceGroup.GetReadyForLaunchTime();
                if (readyTime > currTime)
                {
                    remainTime = System.Math.Min((readyTime - currTime) / 1000f, totalTime);
                }
            }

            private int GetLaunchErrorCode()
            {
                if (m_inSpaceGroup == null)
                {
                    return 0;
                }
                int errCode;
                m_inSpaceGroup.IsReadyForLaunch(out errCode);
                return errCode;
            }
        }
    }
}

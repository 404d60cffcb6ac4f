using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Super weapon that fires a laser, beside LBSuperWeaponGroupDroneBase. Only the hotfix delegate
    /// registration (AutoIL.ILRegType) names this type; no code calls a member of it yet.
    /// </summary>
    [Serializable]
    public abstract class LBSuperWeaponGroupLaserBase : LBSuperWeaponGroupBase
    {
        protected LBSuperWeaponGroupLaserBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }
    }
}
